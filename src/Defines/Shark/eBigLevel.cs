/*
 * Big level values with aliases: eBigLevel_1 equals BigLevel_1 (1), and Normal equals eBigLevel_0
 * (0).
 */
namespace Shark
{
    public enum eBigLevel
    {
        BigLevel_1 = 1,
        eBigLevel_1 = BigLevel_1,
        Normal = eBigLevel_0,
        eBigLevel_3 = 3,
        eBigLevel_6 = 6,
        eBigLevel_10 = 10,
        eBigLevel_15 = 15,
        eBigLevel_0 = 0,
    }
}
