/*
 * Declares one battle point kind, Defence, with value 0.
 */
namespace Shark
{
    public enum EGuildDefeceBattlePoint
    {
        Defence = 0,
    }
}
