/*
 * Lists ten JuLing kinds 0 to 9; several attack and defence pairs repeat under different prefixes
 * with distinct values.
 */
namespace Shark
{
    public enum EJuLingCsType
    {
        Skill = 0,
        Wing = 1,
        EAtk = 2,
        EDef = 3,
        EJuLingCsType_Att = 4,
        EJuLingCsType_Def = 5,
        EJCCST_ATTACK = 6,
        EJCCST_DEF = 7,
        JuLingCsType_GongJin = 8,
        JuLingCsType_FangShou = 9,
    }
}
