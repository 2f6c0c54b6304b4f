/*
 * Lists two item class ids with explicit values: Aarg 12 and EquipMent 4.
 */
namespace Shark
{
    public enum EM_ItemClassId
    {
        Aarg = 12,
        EquipMent = 4,
    }
}
