/*
 * Lists two currency kinds: free coupons 0 and bound free coupons 1.
 */
namespace Shark
{
    public enum ECurrencyType
    {
        ECurrencyType_FreeCoupons = 0,
        ECurrencyType_BindFreeCoupons = 1,
    }
}
