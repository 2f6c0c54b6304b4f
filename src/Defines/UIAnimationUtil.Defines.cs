/// <summary>
/// The types that AddPopUIAnimation takes, under the names its callers use: 0 fades in while moving
/// up from below, 1 the top pop window's fade and rise, 2 a pop over a pop window (fade and scale),
/// 3 mission tips (no animation).
/// </summary>
public partial class UIAnimationUtil
{
    public static class UIAnimationType
    {
        public const int BottomToTop = 0;
        public const int PopUIFacadeAnimation = 1;
        public const int UIAnimationSimple = 1;
        public const int ScaleFrom0To100 = 2;
    }

    public static class AnimationType
    {
        public const int btn_tanchu = 2;
        public const int TipPopToUp = 3;
    }

    public enum ANIM_TYPE
    {
        GENERAL = 1,
    }

    public enum UIPopAniamtionType
    {
        FadeAndScale = 2,
    }
}
