/*
 * Only ET_GODLY1, with value 1, is named, and zero has none.
 */
namespace Shark
{
    public enum EquipListType
    {
        ET_GODLY1 = 1,
    }
}
