namespace Shark
{
    public enum EItemQuality
    {
        ItemQuality_Green = 0,
        Green = ItemQuality_Green,
        ITEM_QUALITY_GOLD = 1,
        EIQ_Orange = 2,
        EQUALITY_ORANGE = EIQ_Orange,
        Red = 3,
        EQUALITY_RED = Red,
        EQUALITY_PURPLE = 4,
        EIQ_Purple = EQUALITY_PURPLE,
        EIQ_FlavescenceGreenGold = 5,
    }
}
