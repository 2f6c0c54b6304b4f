/*
 * Numbers eight equipment slots 0 to 7; EEC_Cloth and EEC_Ring are short aliases for the cloth and
 * ring slots.
 */
namespace Shark
{
    public enum EEquipComponent
    {
        E_EQUIP_COMPONENT_HELMET = 0,
        E_EQUIP_COMPONENT_CLOTH = 1,
        EEC_Cloth = E_EQUIP_COMPONENT_CLOTH,
        E_EQUIP_COMPONENT_LIANSHEN = 2,
        E_EQUIP_COMPONENT_CALVES = 3,
        E_EQUIP_COMPONENT_SHOES = 4,
        E_EQUIP_COMPONENT_NECKLACE = 5,
        E_EQUIP_COMPONENT_AMULET = 6,
        E_EQUIP_COMPONENT_RING = 7,
        EEC_Ring = E_EQUIP_COMPONENT_RING,
    }
}
