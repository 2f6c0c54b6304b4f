/*
 * Lists three active-reward failure results, valued 0, 1 and 2.
 */
namespace Shark
{
    public enum EActiveRewardResult
    {
        EARR_NO_UPLEVELORREALM = 0,
        EARR_BODYPACKFULL = 1,
        EARR_NOT_ENOUGH = 2,
    }
}
