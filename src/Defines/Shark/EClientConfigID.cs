/*
 * Declares one client config id, CC_YB_Invest_Plus_Level_Limit, at 0.
 */
namespace Shark
{
    public enum EClientConfigID
    {
        CC_YB_Invest_Plus_Level_Limit = 0,
    }
}
