/*
 * Lists six combat result kinds, contiguous 0 to 5, starting with critical hit.
 */
namespace Shark
{
    public enum ECombatType
    {
        ECT_CRITICAL_HIT = 0,
        ECT_ImpactDamage = 1,
        ECT_IMPACTTHORN = 2,
        ECT_IMPACTREBOUND = 3,
        ECT_IMPACTDAMAGESHIELD = 4,
        ECT_IMPACTRUBBINGDAMAGE = 5,
    }
}
