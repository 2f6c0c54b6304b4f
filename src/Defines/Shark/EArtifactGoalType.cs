/*
 * Lists four artifact goal kinds, numbered contiguously from 0 to 3.
 */
namespace Shark
{
    public enum EArtifactGoalType
    {
        EAGT_ATTR = 0,
        EAGT_POS_EQUIP = 1,
        EAGT_EQUIP_SUIT = 2,
        EAGT_STAR_COUNT = 3,
    }
}
