/*
 * Names the item qualities 1, 3, 4, 5 and 6, each under two spellings; the value 2 has no name.
 */
namespace Shark
{
    public enum EItemQuality
    {
        ItemQuality_Green = 1,
        Green = ItemQuality_Green,
        EQUALITY_PURPLE = 3,
        EIQ_Purple = EQUALITY_PURPLE,
        EIQ_Orange = 4,
        EQUALITY_ORANGE = EIQ_Orange,
        Red = 5,
        EQUALITY_RED = Red,
        ITEM_QUALITY_GOLD = 6,
        EIQ_FlavescenceGreenGold = ITEM_QUALITY_GOLD,
    }
}
