namespace Shark
{
    public enum EM_ItemClassId
    {
        Aarg = 0,
        EquipMent = 1,
    }
}
