/*
 * Lists three activity join limits, 0 to 2, as a type separate from EActivityJoinLimitType.
 */
namespace Shark
{
    public enum EActivityJoinLimitsType
    {
        acJoinLimit_Level = 0,
        acJoinLimit_Advanced = 1,
        acJoinLimit_AdvancedLevel = 2,
    }
}
