/*
 * Indexes 0 to 15 of a red bag item's child objects: icon, effects, grid, buttons, and the LingQu
 * and YiLingQu states.
 */
namespace Shark
{
    public enum RedBagItemObject
    {
        Icon = 0,
        Effect1 = 1,
        Effect2 = 2,
        Grid = 3,
        LingQu = 4,
        Config = 5,
        LevelUp = 6,
        YiLingQu = 7,
        ScoreInfo = 8,
        BtnList = 9,
        Eff1 = 10,
        Eff2 = 11,
        Eff3 = 12,
        Eff4 = 13,
        LingQuEff = 14,
        LingQuEffParent = 15,
    }
}
