/*
 * Two naming sets share the values 1 to 9, and POS_MIN and POS_MAX bound the range 1 to 8, which
 * is eight slots.
 */
namespace Shark
{
    public enum EXingZhangComponent
    {
        EQUIP = 1,
        FAV = 8,
        POS_MIN = 1,
        Hide = 3,
        Mask = 4,
        Earrings = 5,
        Armband = 6,
        Neckband = 7,
        Ring = 8,
        Gaiter = 9,
        Root = 1,
        Body = 2,
        Eye = 3,
        Nose = 4,
        Mouth = 5,
        Beard = 6,
        Horn = 7,
        POS_MAX = 8,
        Max = 8,
    }
}
