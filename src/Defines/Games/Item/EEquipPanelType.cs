/*
 * Equip panel types; EPT_Reset is the only entry, valued 0.
 */
namespace Games.Item
{
    public enum EEquipPanelType
    {
        EPT_Reset = 0,
    }
}
