/*
 * Lists one reward kind at 0; EAR_Max, at 1, equals the entry count.
 */
namespace Shark
{
    public enum EAccumulationReward
    {
        EAR_TodayRecharge = 0,
        EAR_Max = 1,
    }
}
