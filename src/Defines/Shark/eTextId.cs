/*
 * Text ids 0 to 9 for the XingHun and XinHun texts, such as reset, help, level and skill limit.
 */
namespace Shark
{
    public enum eTextId
    {
        eXingHunALl = 0,
        eXinHunXinBei = 1,
        eXinHunDangQian = 2,
        eXingHunResetNotUnLevel = 3,
        eXingHunResetTitle = 4,
        eXingHunSkillLimt = 5,
        eXingHunLvlNotEnough = 6,
        eXingHunHelpTitle = 7,
        eXinHunHelpContent = 8,
        eXingHunFullLevel = 9,
    }
}
