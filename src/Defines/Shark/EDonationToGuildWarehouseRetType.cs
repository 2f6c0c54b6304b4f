/*
 * Lists two donation results: equip quality too low 0 and succeed 1.
 */
namespace Shark
{
    public enum EDonationToGuildWarehouseRetType
    {
        RetTypeEquipToLowQuality = 0,
        RetTypeSucceed = 1,
    }
}
