namespace Shark
{
    public enum eUIName
    {
        ZhuanJingResetUI = 749,
        ZhuanJingFenJieUI = 750,
    }
}
