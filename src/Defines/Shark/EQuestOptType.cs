/*
 * Three quest operations numbered 0 to 2 in declaration order.
 */
namespace Shark
{
    public enum EQuestOptType
    {
        EQOT_GetAward = 0,
        EQOT_ModeToType = 1,
        EQOT_UpToType = 2,
    }
}
