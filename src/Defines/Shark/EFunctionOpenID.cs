namespace Shark
{
    // Function ids: one number a function, the id of its Tab_FunctionBase row and its bit in the
    // server's open bits (GC_SyncFunctionOpen). Where a line of the code names a function's number
    // (GC_SyncFunctionOpen_Handler, CombatUpLogic, AutoSkillPanel, FuLiPanel ...), it stands; the
    // functions that no line numbers follow from 203 on.
    public enum EFunctionOpenID
    {
        MidasShenBing = 207,
        OwnerHead = 208,
        Vitality = 209,
        PetTab = 210,
        ClassicPlot = 211,
        StarSoulGreen = 212,
        StarSoulGold = 213,
        CrystalGreen = 214,
        DragonCrystalGreen = 215,
        BloodUpgrade = 197,
        BahamutBoss = 216,
        MagicSoul = 217,
        EFO_XiLian = 27,
        EFO_XiLianXiangQian = 218,
        EFO_QiPao = 219,
        EFO_UpdateBagCell = 220,
        EFO_EquipCopy = 221,
        EFO_Wing = 10,
        EFO_Lingpo = 222,
        EFO_Mount = 17,
        EFO_BloodPractice = 223,
        EFunction_New_Clothes = 225,
        EFunction_ZhuanJing = 226,
    }

    public enum EFunctionOpenId
    {
        EFunctionOpenId_YvFu = 203,
        EFunctionOpenId_Welfare = 183,
        EFunctionOpenId_Wish = 204,
        EFunctionOpenId_WishXinghun = 205,
        EFunctionOpenId_FanChaoXunBao = 202,
        EFunctionOpenID_ShenWangLiLian = 187,
        EFunctionOpenId_High = 145,
    }
}
