/*
 * Six names alias 0; only COMBAT_ENTER, at 4, has a different value.
 */
namespace Shark
{
    public enum ECombatState
    {
        None = 0,
        ECS_None = None,
        COMBAT_NONE = None,
        CS_NONCOMBAT = None,
        ECS_Peace = None,
        COMBAT_ENTER = 4,
        COMBATSTATE_NORMAL = None,
    }
}
