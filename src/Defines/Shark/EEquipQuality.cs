/*
 * Lists quality levels 1 to 5 with lowercase aliases; red has only a lowercase name.
 */
namespace Shark
{
    public enum EEquipQuality
    {
        GREEN = 1,
        green = GREEN,
        BLUE = 2,
        blue = BLUE,
        PURPLE = 3,
        purple = PURPLE,
        ORANGE = 4,
        orange = ORANGE,
        red = 5,
    }
}
