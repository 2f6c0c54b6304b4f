namespace Shark
{
    public enum eBigLevel
    {
        BigLevel_1 = 0,
        eBigLevel_1 = BigLevel_1,
        Normal = 1,
        eBigLevel_3 = 2,
        eBigLevel_6 = 3,
        eBigLevel_10 = 4,
        eBigLevel_15 = 5,
        eBigLevel_0 = 6,
    }
}
