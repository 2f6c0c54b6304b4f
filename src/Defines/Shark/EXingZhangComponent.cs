namespace Shark
{
    public enum EXingZhangComponent
    {
        EQUIP = 0,
        FAV = 1,
        POS_MIN = 2,
        Hide = 3,
        Mask = 4,
        Earrings = 5,
        Armband = 6,
        Neckband = 7,
        Ring = 8,
        Gaiter = 9,
        Root = 10,
        Body = 11,
        Eye = 12,
        Nose = 13,
        Mouth = 14,
        Beard = 15,
        Horn = 16,
        POS_MAX = 17,
        Max = 18,
    }
}
