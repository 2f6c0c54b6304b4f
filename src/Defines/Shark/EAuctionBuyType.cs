/*
 * Declares one auction buy type at 1, so no member equals 0.
 */
namespace Shark
{
    public enum EAuctionBuyType
    {
        eAuction_BuyNmeber = 1,
    }
}
