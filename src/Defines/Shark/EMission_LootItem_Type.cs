/*
 * Three members numbered 0 to 2, for Monster, Shop and Auction.
 */
namespace Shark
{
    public enum EMission_LootItem_Type
    {
        EMILT_Monster = 0,
        EMILT_Shop = 1,
        EMILT_Auction = 2,
    }
}
