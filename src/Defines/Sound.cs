/// <summary>
/// Sound ids: effect clips nested under Effect, sound types whose values equal the numbers in their
/// names, and two plain constants.
/// </summary>
public static class Sound
{
    public static class Effect
    {
        public const int ui_click_01 = 0;
        public const int ui_close = 1;
    }

    public enum eSoundType
    {
        SoundType_22002 = 22002,
        SoundType_22003 = 22003,
        SoundType_22022 = 22022,
        SoundType_22024 = 22024,
    }

    public const int ChooseNormal = 0;
    public const int EntranceGongGao = 1;
}
