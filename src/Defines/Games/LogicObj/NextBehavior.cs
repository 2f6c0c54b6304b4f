/*
 * Next behavior choices: NONE is 0, then SKILL, MOVE and SWITCH are 1 to 3.
 */
namespace Games.LogicObj
{
    public enum NextBehavior
    {
        NONE = 0,
        SKILL = 1,
        MOVE = 2,
        SWITCH = 3,
    }
}
