/*
 * Strengthen logic kinds 0 to 5 for wings, artifacts, equipment, enginery and runes.
 */
namespace Shark
{
    public enum eStrengthenUseLogic
    {
        eSUL_WingBigLevel = 0,
        eSUL_ArtifactActivated = 1,
        eSUL_Equip = 2,
        eSUL_EquipLvl = 3,
        eSUL_GodEngineryLvl = 4,
        eSUL_Rune = 5,
    }
}
