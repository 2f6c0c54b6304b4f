/*
 * Declares one quality type, GOLD, at 6, numerically equal to QualityType.GOLDEN.
 */
namespace Shark
{
    public enum EItemQualityType
    {
        GOLD = 6,
    }
}
