/*
 * Enumerates ten active-reward kinds, contiguous from EIR_LOGIN at 0 to EIR_NEXTDAY_REWARD at 9.
 */
namespace Shark
{
    public enum EActiveRewardType
    {
        EIR_LOGIN = 0,
        EIR_ONLINE = 1,
        EIR_LEVEL = 2,
        EIR_ONLINENEW = 3,
        EIR_REALMLEVEL = 4,
        EIR_CARD = 5,
        EIR_GUILDBLESS = 6,
        EIR_SUMMONPET = 7,
        EIR_BLESSRESET = 8,
        EIR_NEXTDAY_REWARD = 9,
    }
}
