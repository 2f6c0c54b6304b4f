/*
 * EEquip has one member, Equip, set explicitly to 4.
 */
namespace Games.Item
{
    public enum EEquip
    {
        Equip = 4,
    }
}
