/*
 * Two shop tabs: activity is 0 and recharge is 1.
 */
namespace Shark
{
    public enum EShopTabType
    {
        EShopTabType_Activity = 0,
        EShopTabType_Recharge = 1,
    }
}
