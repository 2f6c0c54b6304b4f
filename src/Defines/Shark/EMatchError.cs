/*
 * Numbers twelve match error reasons contiguously from 0 to 11, from EMR_INVALID_SIMI_PVP_TIME to
 * EMR_InMatching.
 */
namespace Shark
{
    public enum EMatchError
    {
        EMR_INVALID_SIMI_PVP_TIME = 0,
        EMR_INVALID_ACTIVITY_GROUP = 1,
        EMR_DSB_MSR_BAG_FULL = 2,
        EMR_Level = 3,
        EMR_MissionSp = 4,
        EMR_Aglie = 5,
        EMR_TeamHasError = 6,
        EMR_TeamNotReady = 7,
        EMR_NoLifeTimes = 8,
        EMR_AccountForbidden = 9,
        EMR_IN_PVP_SCENE = 10,
        EMR_InMatching = 11,
    }
}
