/*
 * Nests enums inside the partial classes GC_DispatchEventList and GC_SearchFriend_Ret, so outside
 * code reaches them through both names, for example
 * GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasuretype. The partial modifier lets other
 * declarations of the same classes add members, and each nested partial class here adds only an
 * enum. Every enum here starts at zero.
 */
namespace Shark
{
    public partial class GC_DispatchEventList
    {
        public partial class GC_SearchFriend_Ret
        {
            public enum ECG_RewardType
            {
                DailyMissionCount = 0,
            }

            /// <summary>
            /// Results of opening a bag treasure.
            /// </summary>
            public enum GC_BagTreasuretype
            {
                /// <summary>
                /// Only Success is zero, so a default result reads as Success.
                /// </summary>
                Success = 0,
                Err = 1,
                Err2 = 2,
                Err3 = 3,
                Err4 = 4,
            }

            public enum GC_YueKa_RetType
            {
                /// <summary>
                /// Zero here is YueKa_RetTypePeopleMore, while the succeed result is 1 and not the
                /// default.
                /// </summary>
                YueKa_RetTypePeopleMore = 0,
                YueKa_RetTypeSucceed = 1,
                YueKa_RetTypeBagFull = 2,
            }

            public enum OptRequestType
            {
                CloseResuleUI = 0,
                IDLE = 1,
            }

            public partial class CG_GuaJiOperation_Ask
            {
                public enum EnumOptType
                {
                    Medicine = 0,
                }
            }

            public partial class CG_OpenShenWangShiLian
            {
                public enum ESendType
                {
                    EOpenArtifact = 0,
                }
            }

            public partial class CG_RewardType
            {
                public enum ERewardType
                {
                    ERT_7TheGift = 0,
                }
            }

            public partial class GC_StrengthenEquipQH_Ret
            {
                public enum StrengthenEquipQH_Enum
                {
                    /// <summary>
                    /// Success is 0 and failure is 1, and the last two values name count-time
                    /// states.
                    /// </summary>
                    CStrengthenEquipQH_Enum_Success = 0,
                    CStrengthenEquipQH_Enum_Failed = 1,
                    CStrengthenEquipQH_Enum_NotInQHCountTime = 2,
                    CStrengthenEquipQH_Enum_InQHCountTime = 3,
                }
            }
        }
    }
}
