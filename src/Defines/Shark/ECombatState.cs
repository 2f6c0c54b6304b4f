namespace Shark
{
    public enum ECombatState
    {
        None = 0,
        ECS_None = None,
        COMBAT_NONE = 1,
        CS_NONCOMBAT = None,
        ECS_Peace = 3,
        COMBAT_ENTER = 4,
        COMBATSTATE_NORMAL = 5,
    }
}
