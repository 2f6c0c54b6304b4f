/*
 * Numbers ten ladder match operations 0 to 9, from HeartBeated to ShowRoundResult.
 */
namespace Shark
{
    public enum ELadderMatchOptType
    {
        HeartBeated = 0,
        Success = 1,
        Start = 2,
        RoundTime = 3,
        PlayerHP = 4,
        OtherReady = 5,
        OtherCancel = 6,
        Finish = 7,
        OverTime = 8,
        ShowRoundResult = 9,
    }
}
