/*
 * Lists four guild warehouse clean-up results; RetTypeSucceed comes last, at 3.
 */
namespace Shark
{
    public enum ECleanUpGuildWarehouseRetType
    {
        RetTypeNotEnoughIntegral = 0,
        RetTypeBoxNotFull = 1,
        RetTypeBagSpaceFull = 2,
        RetTypeSucceed = 3,
    }
}
