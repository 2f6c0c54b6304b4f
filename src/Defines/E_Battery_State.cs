/// <summary>
/// Battery states; BatteryStatusCharging is the only entry, valued 0.
/// </summary>
public enum E_Battery_State
{
    BatteryStatusCharging = 0,
}
