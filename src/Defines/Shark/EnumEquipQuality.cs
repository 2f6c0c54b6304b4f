/*
 * Seven qualities rise from EEQK_NORMAL at 0 to EEQK_SAINT at 6 in declared order.
 */
namespace Shark
{
    public enum EnumEquipQuality
    {
        EEQK_NORMAL = 0,
        EEQK_EXCELLENCE = 1,
        EEQK_EXQUISITE = 2,
        EEQK_PERFECT = 3,
        EEQK_PEERLESS = 4,
        EEQK_LEGEND = 5,
        EEQK_SAINT = 6,
    }
}
