/*
 * Operation result codes: 1 is success, and the other three name guild lucky packet cases.
 */
namespace Shark
{
    public enum OperateResultType
    {
        OTR_GetGuildLuckyPacketLevelLimit = 0,
        OTR_Success = 1,
        OTR_GetGuildLuckyPacketShowGift = 2,
        OTR_GetGuildLuckyPacketQiFuUpLimit = 3,
    }
}
