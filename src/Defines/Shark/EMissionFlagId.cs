/*
 * Maps mission flags to integer ids, and the members are not declared in numeric order, so their
 * position says nothing about their values.
 */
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
        /// <summary>
        /// Only the ends of the span from 7 to 16 have names, and the eight ids between them still
        /// cast to this type.
        /// </summary>
        TianDaoShengYuan10 = 16,
        TianDaoZhuFu1 = 17,
        TianDaoZhuFu10 = 26,
        EMFlag_ChongzhiAwardToday = 27,
        EMissionFlagId_194 = 194,
        MissionFlag_334 = 334,
        JiYiRound1 = 28,
        JiYiRound2 = 29,
        JiYiRound3 = 30,
        EMFI_HasCalcedVIP = 31,
        Active_Recharged = 32,
        /// <summary>
        /// Negative one lies outside every named flag id.
        /// </summary>
        EMFID_IVALID = -1,
        EMissionFlagId_ReWardJigsawPuzzleWarehouse = 33,
        Flag_Marry = 34,
        ERMFID_YeKaReward = 35,
        Flag_IsUseFirstCharge = 36,
        MissionFlagId_InactiveFirstRecharge = 37,
        /// <summary>
        /// 335 is one past the largest named id, 334.
        /// </summary>
        EMFID_MAXNUM = 335,
    }
}
