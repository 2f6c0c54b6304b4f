/*
 * Lists two guild defence states: battle 0 and ready 1.
 */
namespace Shark
{
    public enum EGuildDefenceState
    {
        EGDF_Battle = 0,
        EGDF_Ready = 1,
    }
}
