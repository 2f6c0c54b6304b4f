/// <summary>
/// Sound indexes; ESound_Button is the only entry, at 0.
/// </summary>
public enum ESoundIndex
{
    ESound_Button = 0,
}
