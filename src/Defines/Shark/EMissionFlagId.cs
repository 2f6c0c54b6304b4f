namespace Shark
{
    public enum EMissionFlagId
    {
        Mission_PVPIsReward = 0,
        EMFI_KeepFingerRound_1 = 1,
        EMFI_KeepFingerRound_2 = 2,
        EMFI_KeepFingerRound_3 = 3,
        EMissionFlagId_Ring = 4,
        EMissionFlag_ChangeNameFree = 5,
        EM_FlagExpCopySceneBounsFinished = 6,
        TianDaoShengYuan1 = 7,
        TianDaoShengYuan10 = 8,
        TianDaoZhuFu1 = 9,
        TianDaoZhuFu10 = 10,
        EMFlag_ChongzhiAwardToday = 11,
        EMissionFlagId_194 = 12,
        MissionFlag_334 = 13,
        JiYiRound1 = 14,
        JiYiRound2 = 15,
        JiYiRound3 = 16,
        EMFI_HasCalcedVIP = 17,
        Active_Recharged = 18,
        EMFID_IVALID = 19,
        EMissionFlagId_ReWardJigsawPuzzleWarehouse = 20,
        Flag_Marry = 21,
        ERMFID_YeKaReward = 22,
        Flag_IsUseFirstCharge = 23,
        MissionFlagId_InactiveFirstRecharge = 24,
        EMFID_MAXNUM = 25,
    }
}
