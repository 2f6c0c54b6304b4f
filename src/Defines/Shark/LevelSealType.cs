/*
 * Two seal kinds: LVL_UP_DAO is 0 and LVL_UP_YUAN is 1.
 */
namespace Shark
{
    public enum LevelSealType
    {
        LVL_UP_DAO = 0,
        LVL_UP_YUAN = 1,
    }
}
