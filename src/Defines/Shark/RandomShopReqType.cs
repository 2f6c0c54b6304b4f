/*
 * Random shop request types; only RandomShopBuy, value 0, is defined.
 */
namespace Shark
{
    public enum RandomShopReqType
    {
        RandomShopBuy = 0,
    }
}
