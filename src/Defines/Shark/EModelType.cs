namespace Shark
{
    public enum EModelType
    {
        EMountModel = 0,
        ECharModel = 1,
        EFakeObjModel = 2,
        EFakeObjBackGround = 3,
        ETeamFakeObjModel = 4,
        EWeaponModel = 5,
        EPetSkillModel = 6,
        EStarSoulModel = 7,
        ECharCreateModel = 8,
        ECharCreateOtherModel = 9,
        ECharWing = 10,
        EUIModel = 11,
        EArtifact = 12,
        EXingHun = 13,
        EShouHu = 14,
        CopyScene = 15,
    }
}
