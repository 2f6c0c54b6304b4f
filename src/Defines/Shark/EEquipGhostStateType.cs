/*
 * Lists four equip ghost states, from equipped at 0 to not open at 3.
 */
namespace Shark
{
    public enum EEquipGhostStateType
    {
        E_EquipItem = 0,
        E_NoEquip = 1,
        E_NoHaveButCanOpen = 2,
        E_NoOpen = 3,
    }
}
