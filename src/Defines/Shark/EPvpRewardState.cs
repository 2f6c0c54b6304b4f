/*
 * Taked is the lone member at zero, so a default value equals Taked.
 */
namespace Shark
{
    public enum EPvpRewardState
    {
        Taked = 0,
    }
}
