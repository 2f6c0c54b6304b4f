/*
 * Four goal kinds numbered 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum EShenQiRenZhu_GoalType
    {
        ESQRZ_Weapon = 0,
        ESQRZ_TJStone = 1,
        ESQRZ_DefenseNum = 2,
        ESQRZ_StarNum = 3,
    }
}
