/*
 * Two upgrade kinds: ELevelType is 0 and ELeQuanCeType is 1.
 */
namespace Shark
{
    public enum EResUpgradeType
    {
        ELevelType = 0,
        ELeQuanCeType = 1,
    }
}
