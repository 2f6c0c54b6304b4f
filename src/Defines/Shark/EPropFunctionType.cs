/*
 * Six prop function kinds numbered 0 to 5, three overdue kinds followed by three skin kinds.
 */
namespace Shark
{
    public enum EPropFunctionType
    {
        EPFT_SKIN_OVERDUE = 0,
        EPFT_Wing_OVERDUE = 1,
        EPFT_PET_MOUNT_MOUNT_OVERDUE = 2,
        EPFT_SKIN = 3,
        EPFT_WEAPON_SKIN = 4,
        EPFT_WING_SKIN = 5,
    }
}
