/*
 * EQUIP_TIANCE is the only component type and holds zero.
 */
namespace Shark
{
    public enum EQUIP_COMPONENT_TYPE
    {
        EQUIP_TIANCE = 0,
    }
}
