/*
 * Operation types in guild warehouse donation records: donation, request and GM cleanup.
 */
namespace Shark
{
    public enum enGuildWarehouseDonationRecord_OptType
    {
        OptType_Donation = 0,
        OptType_RequestGet = 1,
        OptType_GMCleanup = 2,
    }
}
