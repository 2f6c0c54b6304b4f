namespace Shark
{
    public enum EFittingType
    {
        EFT_CLOTH = 0,
        Cloth = EFT_CLOTH,
        EFT_WEAPON = 1,
        Weapon = EFT_WEAPON,
        AvatarPart = 2,
        AvatarModel = 3,
        Wing = 4,
        Pet = 5,
        Decoration = 6,
        Mount = 7,
        EFT_FITTING_CLOTH = 8,
        EFT_FITTING_TEAM_SHIP = 9,
        EFT_FITTING_WEAPON = 10,
        EFT_FITTING_WING = 11,
        EFT_FITTING_MOUNT = 12,
        Body = 13,
        TeamPet_Riding = 14,
        TeamShip = 15,
        EFittingWeapon = 16,
        EFittingWing = 17,
    }
}
