/*
 * Declares one diamond-shop tab, RechargeTab, at value 0.
 */
namespace Shark
{
    public enum DiamondShopUI
    {
        RechargeTab = 0,
    }
}
