/*
 * RING is the only member and equals zero.
 */
namespace Shark
{
    public enum EquipComponents
    {
        RING = 0,
    }
}
