namespace Shark
{
    public enum EEquipQuality
    {
        GREEN = 0,
        green = GREEN,
        BLUE = 1,
        blue = BLUE,
        PURPLE = 2,
        purple = PURPLE,
        ORANGE = 3,
        orange = ORANGE,
        red = 4,
    }
}
