/*
 * Money indexes in guild warehouse donation records; only MoneyIndex_Common is defined.
 */
namespace Shark
{
    public enum enGuildWarehouseDonationRecord_MoneyIndex
    {
        MoneyIndex_Common = 0,
    }
}
