/*
 * Lists five guild warehouse exchange results; four failures, 0 to 3, precede RetTypeSucceed at 4.
 */
namespace Shark
{
    public enum EExchangeItemFromGuildWarehouseRetType
    {
        RetTypeCoinNotEnough = 0,
        RetTypeIntegralNotEnough = 1,
        RetTypeItemNotExist = 2,
        RetTypeGuildWarehouseLevelNotEnough = 3,
        RetTypeSucceed = 4,
    }
}
