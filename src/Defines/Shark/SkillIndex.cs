/*
 * Skill slot indexes 0 to 5, with SI_PUGONG first and SI_BOSI last.
 */
namespace Shark
{
    public enum SkillIndex
    {
        SI_PUGONG = 0,
        SI_HANYING = 1,
        SI_SUYUAN = 2,
        SI_YINGDUN = 3,
        SI_FENGYIN = 4,
        SI_BOSI = 5,
    }
}
