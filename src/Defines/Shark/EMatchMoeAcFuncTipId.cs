/*
 * Numbers twelve tip identifiers from 0 to 11 without gaps, so any int in that range cast to this
 * enum lands on a named member.
 */
namespace Shark
{
    public enum EMatchMoeAcFuncTipId
    {
        EMMAFT_InvalidSimiActTime = 0,
        EMMAFT_InvalidActTimeGroup = 1,
        EMMAFT_DsbMsrBagFull = 2,
        EMMAFT_MatchLevelError = 3,
        EMMAFT_IsDoingMission = 4,
        EMMAFT_MatchAglieError = 5,
        EMMAFT_TeamHasError = 6,
        EMMAFT_TeamNotAllReady = 7,
        EMMAFT_MatchNoLifeTime = 8,
        EMMAFT_AccountForbidden = 9,
        EMMAFT_InPvpScene = 10,
        EMMAFT_MatchError = 11,
    }
}
