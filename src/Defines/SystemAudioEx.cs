/// <summary>
/// UI button audio constants for group list and default buttons.
/// </summary>
public static class SystemAudioEx
{
    public const int UI_COMMON_GROUPLISTBTN = 0;
    public const int UI_COMMON_DEFAULTBTN = 1;
}
