public enum ItemQuality
{
    ORANGE = 0,
    RED = 1,
    GOLD = 2,
    BLUE = 3,
}
