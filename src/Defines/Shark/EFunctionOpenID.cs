namespace Shark
{
    public enum EFunctionOpenID
    {
        MidasShenBing = 0,
        OwnerHead = 1,
        Vitality = 2,
        PetTab = 3,
        ClassicPlot = 4,
        StarSoulGreen = 5,
        StarSoulGold = 6,
        CrystalGreen = 7,
        DragonCrystalGreen = 8,
        BloodUpgrade = 9,
        BahamutBoss = 10,
        MagicSoul = 11,
        EFO_XiLian = 12,
        EFO_XiLianXiangQian = 13,
        EFO_QiPao = 14,
        EFO_UpdateBagCell = 15,
        EFO_EquipCopy = 16,
        EFO_Wing = 17,
        EFO_Lingpo = 18,
        EFO_Mount = 19,
        EFO_BloodPractice = 20,
        EFunction_New_Clothes = 21,
        EFunction_ZhuanJing = 22,
    }

    public enum EFunctionOpenId
    {
        EFunctionOpenId_YvFu = 0,
        EFunctionOpenId_Welfare = 1,
        EFunctionOpenId_Wish = 2,
        EFunctionOpenId_WishXinghun = 3,
        EFunctionOpenId_FanChaoXunBao = 4,
        EFunctionOpenID_ShenWangLiLian = 5,
        EFunctionOpenId_High = 6,
    }
}
