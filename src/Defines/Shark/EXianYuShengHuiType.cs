/*
 * Four kinds numbered 0 to 3, with the festival type at zero.
 */
namespace Shark
{
    public enum EXianYuShengHuiType
    {
        EXianYuShengHuiType_FESTIVAL = 0,
        SignIn = 1,
        LuckyTurntableMission = 2,
        FestivalCarnival = 3,
    }
}
