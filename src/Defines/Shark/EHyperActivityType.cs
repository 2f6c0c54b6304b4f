/*
 * Declares one hyper activity type, LevelUpGift, valued 0.
 */
namespace Shark
{
    public enum EHyperActivityType
    {
        LevelUpGift = 0,
    }
}
