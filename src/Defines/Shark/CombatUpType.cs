/*
 * Lists five combat-improvement kinds valued 0 to 4; Max equals the count of entries before it, 5.
 */
namespace Shark
{
    public enum CombatUpType
    {
        CombatUp = 0,
        UplevelEquip = 1,
        UpLevelExp = 2,
        UpGoldSilve = 3,
        LessResource = 4,
        Max = 5,
    }
}
