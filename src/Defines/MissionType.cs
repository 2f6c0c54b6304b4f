/// <summary>
/// Mission types numbered 0 to 2, with MissionType_Advance at 0.
/// </summary>
public enum MissionType
{
    MissionType_Advance = 0,
    MissionType_MainWay = 1,
    MissionType_StronghandTask = 2,
}
