/*
 * Lists two item config ids: score 0 and coin 1.
 */
namespace Shark
{
    public enum EItemConfigId
    {
        ItemConfigId_Score = 0,
        ItemConfigId_Coin = 1,
    }
}
