/*
 * Maps many fitting names onto five base EFT_FITTING_ values 0 to 4, and adds AvatarPart at 5 and
 * AvatarModel at 6.
 */
namespace Shark
{
    public enum EFittingType
    {
        /// <summary>
        /// These aliases refer to members declared further down; C# resolves enum values regardless
        /// of declaration order.
        /// </summary>
        EFT_CLOTH = EFT_FITTING_CLOTH,
        Cloth = EFT_FITTING_CLOTH,
        EFT_WEAPON = EFT_FITTING_WEAPON,
        Weapon = EFT_FITTING_WEAPON,
        AvatarPart = 5,
        AvatarModel = 6,
        Wing = EFT_FITTING_WING,
        Pet = EFT_FITTING_MOUNT,
        Decoration = EFT_FITTING_CLOTH,
        Mount = EFT_FITTING_MOUNT,
        EFT_FITTING_CLOTH = 0,
        EFT_FITTING_TEAM_SHIP = 4,
        EFT_FITTING_WEAPON = 1,
        EFT_FITTING_WING = 2,
        EFT_FITTING_MOUNT = 3,
        Body = EFT_FITTING_CLOTH,
        TeamPet_Riding = EFT_FITTING_MOUNT,
        TeamShip = EFT_FITTING_TEAM_SHIP,
        EFittingWeapon = EFT_FITTING_WEAPON,
        EFittingWing = EFT_FITTING_WING,
    }
}
