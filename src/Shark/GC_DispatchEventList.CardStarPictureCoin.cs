/*
 * Declares protobuf-net message contracts nested in GC_DispatchEventList. They carry card,
 * star-picture, star-soul, trap, group-point, skill and currency data. Each class is a plain data
 * holder whose public fields carry ProtoMember tags. Where a class has a [Message(n)] attribute,
 * the numbers run from 121 to 148 in the order the classes appear. protobuf-net reads each field's
 * tag and, for members that have a matching XxxSpecified property, asks that property whether to
 * write the member. No class has behaviour beyond these getters, and nothing is shared between
 * instances, so each message can be built, sent and decoded on its own.
 */
using System.Collections.Generic;
using Lidgren.Network;
using ProtoBuf;

namespace Shark
{
    #region GC_DispatchEventList

    public partial class GC_DispatchEventList
    {
        #region GC_RandmShop_Ask

        public partial class GC_RandmShop_Ask
        {
            /// <summary>
            /// Tags 2 and 3 both hold lists of the SMDRandomShopData type nested in
            /// GC_SearchFriend_Ret. The list starts empty, not null, so readers can iterate it
            /// without a null check, and protobuf-net adds decoded entries to this existing
            /// instance.
            /// </summary>
            [ProtoMember(2)]
            public List<GC_SearchFriend_Ret.SMDRandomShopData> SMDRandomShopData = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData>();

            /// <summary>
            /// Same element type as tag 2 but a separate list. Entries decoded under tag 3 land
            /// only here, so the two lists stay independent even when they hold equal items.
            /// </summary>
            [ProtoMember(3)]
            public List<GC_SearchFriend_Ret.SMDRandomShopData> PurchaseInfo = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData>();

        }

        #endregion

        #region GC_UserByteData

        /// <summary>
        /// Wraps a single card record under tag 1. It is message number 121, the lowest number
        /// attached to a class here.
        /// </summary>
        [Message(121), ProtoContract]
        public class GC_UserByteData
        {
            /// <summary>
            /// m_Card is a reference type, so it stays null until it is set or decoded.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public GC_SearchFriend_Ret.SMDCard m_Card;

            /// <summary>
            /// Unlike most Specified getters in this file, this one can return false. When m_Card
            /// is null, protobuf-net skips tag 1 instead of writing an empty card.
            /// </summary>
            public bool m_CardSpecified
            {
                get { return m_Card != null; }
            }

        }

        #endregion

        #region GC_Charge_Over

        /// <summary>
        /// Two ints, an object id and an animation id, under message number 122.
        /// </summary>
        [Message(122), ProtoContract]
        public class GC_Charge_Over
        {
            [ProtoMember(1, IsRequired = true)]
            public int ObjId;

            [ProtoMember(2, IsRequired = true)]
            public int AnimId;

            /// <summary>
            /// ObjId is an int, so comparing it with null is always true and this getter never
            /// stops tag 1 from being written. The same holds for every Specified getter below that
            /// tests an int, long, float or bool.
            /// </summary>
            public bool ObjIdSpecified
            {
                get { return this.ObjId != null; }
            }

            /// <summary>
            /// Always true for the same reason, so an AnimId of 0 is still written.
            /// </summary>
            public bool AnimIdSpecified
            {
                get { return this.AnimId != null; }
            }
        }

        #endregion

        #region GC_JiFei

        /// <summary>
        /// Carries an object id, three int timing values (Speed, Delay, Time) and two ground-plane
        /// points, a current one and a target one, under tags 1 to 8.
        /// </summary>
        [Message(123), ProtoContract]
        public class GC_JiFei
        {
            [ProtoMember(1, IsRequired = true)]
            public int ObjId;

            [ProtoMember(2, IsRequired = true)]
            public int Speed;

            [ProtoMember(3, IsRequired = true)]
            public int Delay;

            [ProtoMember(4, IsRequired = true)]
            public int Time;

            /// <summary>
            /// Positions carry only X and Z. No Y member exists in this message, so each point is a
            /// pair of floats on tags 5 and 6 (current) or 7 and 8 (target).
            /// </summary>
            [ProtoMember(5, IsRequired = true)]
            public float CurPosX;

            [ProtoMember(6, IsRequired = true)]
            public float CurPosZ;

            [ProtoMember(7, IsRequired = true)]
            public float TarPosX;

            [ProtoMember(8, IsRequired = true)]
            public float TarPosZ;

            /// <summary>
            /// Eight getters follow, one per field. Each compares a value type with null, so all
            /// eight always return true and all eight tags are sent every time.
            /// </summary>
            public bool ObjIdSpecified
            {
                get { return this.ObjId != null; }
            }

            public bool SpeedSpecified
            {
                get { return this.Speed != null; }
            }

            public bool DelaySpecified
            {
                get { return this.Delay != null; }
            }

            public bool TimeSpecified
            {
                get { return this.Time != null; }
            }

            public bool CurPosXSpecified
            {
                get { return this.CurPosX != null; }
            }

            public bool CurPosZSpecified
            {
                get { return this.CurPosZ != null; }
            }

            public bool TarPosXSpecified
            {
                get { return this.TarPosX != null; }
            }

            public bool TarPosZSpecified
            {
                get { return this.TarPosZ != null; }
            }
        }

        #endregion

        #region GC_JiFei_End

        /// <summary>
        /// Shares ObjId and the CurPosX/CurPosZ pair with GC_JiFei but tags the floats 3 and 4. Tag
        /// 2 is not used, so a decoder matches these fields by tag number, not by their order in
        /// the class.
        /// </summary>
        [Message(124), ProtoContract]
        public class GC_JiFei_End
        {
            [ProtoMember(1, IsRequired = true)]
            public int ObjId;

            [ProtoMember(3, IsRequired = true)]
            public float CurPosX;

            [ProtoMember(4, IsRequired = true)]
            public float CurPosZ;

            /// <summary>
            /// Always true, as are the two getters after it, so all three tags are written.
            /// </summary>
            public bool ObjIdSpecified
            {
                get { return this.ObjId != null; }
            }

            public bool CurPosXSpecified
            {
                get { return this.CurPosX != null; }
            }

            public bool CurPosZSpecified
            {
                get { return this.CurPosZ != null; }
            }
        }

        #endregion

        #region CG_Card_Break_Ask

        /// <summary>
        /// Request listing card ids alongside a byte array of amounts, plus a flag that is marked
        /// not required on the wire.
        /// </summary>
        [Message(125), ProtoContract]
        public class CG_Card_Break_Ask
        {
            /// <summary>
            /// cardsId has no Specified getter. An empty list writes no tag 1 entries at all, and
            /// that decodes back to an empty list rather than null.
            /// </summary>
            [ProtoMember(1)]
            public List<int> cardsId = new System.Collections.Generic.List<int>();

            /// <summary>
            /// One byte per entry caps each amount at 255. In GC_Update_Card_Data the same cardsId
            /// and cardsAmount pair is documented as the amount for each card.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public byte[] cardsAmount;

            /// <summary>
            /// Marked not required, unlike the byte array. A message with no tag 3 decodes as
            /// false, the default for bool.
            /// </summary>
            [ProtoMember(3, IsRequired = false)]
            public bool isCardCompound;

            /// <summary>
            /// The byte array is the one member here whose getter can be false: a null cardsAmount
            /// omits tag 2 entirely.
            /// </summary>
            public bool cardsAmountSpecified
            {
                get { return this.cardsAmount != null; }
            }

            /// <summary>
            /// Always true, since a bool is never null.
            /// </summary>
            public bool isCardCompoundSpecified
            {
                get { return this.isCardCompound != null; }
            }

        }

        #endregion

        #region GC_Update_Card_Data

        /// <summary>
        /// Card update notice with per-card amounts, the total card score and flags describing the
        /// kind of update. The fields carry their own notes on meaning.
        /// </summary>
        [Message(126), ProtoContract]
        public class GC_Update_Card_Data
        {
            /// <summary>
            /// 更新的卡牌id；
            /// </summary>
            [ProtoMember(1)]
            public List<int> cardsId = new System.Collections.Generic.List<int>();

            /// <summary>
            /// 对应每张卡的数量；
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public byte[] cardsAmount;

            /// <summary>
            /// 当前卡牌总积分
            /// </summary>
            [ProtoMember(3, IsRequired = true)]
            public int cardScore;

            /// <summary>
            /// 是否是卡牌分解操作；
            /// </summary>
            [ProtoMember(4, IsRequired = true)]
            public bool isCardBreak;

            /// <summary>
            /// 分解时获得的积分；
            /// </summary>
            [ProtoMember(5, IsRequired = true)]
            public int addScore;

            /// <summary>
            /// 不进行任何区分提示；
            /// </summary>
            [ProtoMember(6, IsRequired = true)]
            public bool isNoTips;

            /// <summary>
            /// 如果为ture,同步卡牌积分
            /// </summary>
            [ProtoMember(7, IsRequired = true)]
            public bool isSyncCardScore;

            /// <summary>
            /// Only cardsAmount can be reported as absent. If it is not sent, the decoded field
            /// stays null, so code that indexes it by card position must check for null first.
            /// </summary>
            public bool cardsAmountSpecified
            {
                get { return this.cardsAmount != null; }
            }

            /// <summary>
            /// The remaining five getters test ints and bools against null and so always return
            /// true. As a result cardScore, addScore and every flag are sent even when they are 0
            /// or false.
            /// </summary>
            public bool cardScoreSpecified
            {
                get { return this.cardScore != null; }
            }

            public bool isCardBreakSpecified
            {
                get { return this.isCardBreak != null; }
            }

            public bool addScoreSpecified
            {
                get { return this.addScore != null; }
            }

            public bool isNoTipsSpecified
            {
                get { return this.isNoTips != null; }
            }

            public bool isSyncCardScoreSpecified
            {
                get { return this.isSyncCardScore != null; }
            }

        }

        #endregion

        #region GC_Sync_MD

        /// <summary>
        /// Sends one int value for one int index under message number 127. Both getters below are
        /// always true.
        /// </summary>
        [Message(127), ProtoContract]
        public class GC_Sync_MD
        {
            [ProtoMember(1, IsRequired = true)]
            public int m_nIdx;

            [ProtoMember(2, IsRequired = true)]
            public int m_nData;

            public bool m_nIdxSpecified
            {
                get { return this.m_nIdx != null; }
            }

            public bool m_nDataSpecified
            {
                get { return this.m_nData != null; }
            }
        }

        #endregion

        #region GC_Sync_MF

        /// <summary>
        /// Same layout as GC_Sync_MD, with a bool in place of the int value, under message number
        /// 128.
        /// </summary>
        [Message(128), ProtoContract]
        public class GC_Sync_MF
        {
            [ProtoMember(1, IsRequired = true)]
            public int m_nIdx;

            [ProtoMember(2, IsRequired = true)]
            public bool m_bFlag;

            /// <summary>
            /// Both getters here are always true, so a false m_bFlag is still written explicitly.
            /// </summary>
            public bool m_nIdxSpecified
            {
                get { return this.m_nIdx != null; }
            }

            public bool m_bFlagSpecified
            {
                get { return this.m_bFlag != null; }
            }
        }

        #endregion

        #region CG_StarPicture_Challenge_Ask

        /// <summary>
        /// Request naming one star picture by id. GC_StarPicture_Challenge_Ret carries a
        /// starPictureId field of the same type back.
        /// </summary>
        [Message(129), ProtoContract]
        public class CG_StarPicture_Challenge_Ask
        {
            [ProtoMember(1, IsRequired = true)]
            public int starPictureId;

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }
        }

        #endregion

        #region GC_StarPicture_Challenge_Ret

        /// <summary>
        /// Reply with an int result code, a star picture id, a challenge count, and a card id list
        /// with byte amounts.
        /// </summary>
        [Message(130), ProtoContract]
        public class GC_StarPicture_Challenge_Ret
        {
            [ProtoMember(1, IsRequired = true)]
            public int result;

            [ProtoMember(2, IsRequired = true)]
            public int starPictureId;

            [ProtoMember(3, IsRequired = true)]
            public int challengeCount;

            /// <summary>
            /// The id list and cardsAmount are separate members with separate tags (4 and 5). The
            /// contract itself does not tie their lengths together; only the senders and readers
            /// keep them aligned.
            /// </summary>
            [ProtoMember(4)]
            public List<int> cardsId = new System.Collections.Generic.List<int>();

            [ProtoMember(5, IsRequired = true)]
            public byte[] cardsAmount;

            /// <summary>
            /// result, starPictureId and challengeCount always serialize. Only cardsAmount can be
            /// dropped, and only when it is null.
            /// </summary>
            public bool resultSpecified
            {
                get { return this.result != null; }
            }

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }

            public bool challengeCountSpecified
            {
                get { return this.challengeCount != null; }
            }

            public bool cardsAmountSpecified
            {
                get { return this.cardsAmount != null; }
            }

        }

        #endregion

        #region CG_StarPicture_GetChallengeResult_Ask

        /// <summary>
        /// Request with a star picture id and a success flag under message number 131.
        /// </summary>
        [Message(131), ProtoContract]
        public class CG_StarPicture_GetChallengeResult_Ask
        {
            [ProtoMember(1, IsRequired = true)]
            public int starPictureId;

            [ProtoMember(2, IsRequired = true)]
            public bool isSuccess;

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }

            /// <summary>
            /// isSuccess is written even when false, because this getter is always true.
            /// </summary>
            public bool isSuccessSpecified
            {
                get { return this.isSuccess != null; }
            }
        }

        #endregion

        #region CG_StarPicture_Lighten_Ask

        /// <summary>
        /// Request 132, carrying a single star picture id.
        /// </summary>
        [Message(132), ProtoContract]
        public class CG_StarPicture_Lighten_Ask
        {
            [ProtoMember(1, IsRequired = true)]
            public int starPictureId;

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }
        }

        #endregion

        #region GC_StarPicture_Lighten_Ret

        /// <summary>
        /// Reply shaped like the challenge reply but without a count: result, id, then the card
        /// list on tag 3 and amounts on tag 4.
        /// </summary>
        [Message(133), ProtoContract]
        public class GC_StarPicture_Lighten_Ret
        {
            [ProtoMember(1, IsRequired = true)]
            public int result;

            [ProtoMember(2, IsRequired = true)]
            public int starPictureId;

            [ProtoMember(3)]
            public List<int> cardsId = new System.Collections.Generic.List<int>();

            [ProtoMember(4, IsRequired = true)]
            public byte[] cardsAmount;

            public bool resultSpecified
            {
                get { return this.result != null; }
            }

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }

            /// <summary>
            /// The only getter in this class that can return false.
            /// </summary>
            public bool cardsAmountSpecified
            {
                get { return this.cardsAmount != null; }
            }
        }

        #endregion

        #region CG_StarPicture_Redraw_Ask

        /// <summary>
        /// Request 134, carrying one star picture id.
        /// </summary>
        [Message(134), ProtoContract]
        public class CG_StarPicture_Redraw_Ask
        {
            [ProtoMember(1, IsRequired = true)]
            public int starPictureId;

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }

        }

        #endregion

        #region GC_StarPicture_Redraw_Ret

        /// <summary>
        /// Reply carrying an int starPower and a byte array under tag 4, beside the usual result,
        /// id and card list/amount pair.
        /// </summary>
        [Message(135), ProtoContract]
        public class GC_StarPicture_Redraw_Ret
        {
            [ProtoMember(1, IsRequired = true)]
            public int result;

            [ProtoMember(2, IsRequired = true)]
            public int starPictureId;

            [ProtoMember(3, IsRequired = true)]
            public int starPower;

            /// <summary>
            /// Stored as bytes, so each entry is limited to 0 to 255. A null array is left out of
            /// the message through extraPropertyGearIdArrSpecified.
            /// </summary>
            [ProtoMember(4, IsRequired = true)]
            public byte[] extraPropertyGearIdArr;

            [ProtoMember(5)]
            public List<int> cardsId = new System.Collections.Generic.List<int>();

            [ProtoMember(6, IsRequired = true)]
            public byte[] cardsAmount;

            public bool resultSpecified
            {
                get { return this.result != null; }
            }

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }

            public bool starPowerSpecified
            {
                get { return this.starPower != null; }
            }

            /// <summary>
            /// Two getters in this class test arrays and can be false. The other three test ints
            /// and are always true.
            /// </summary>
            public bool extraPropertyGearIdArrSpecified
            {
                get { return this.extraPropertyGearIdArr != null; }
            }

            public bool cardsAmountSpecified
            {
                get { return this.cardsAmount != null; }
            }
        }

        #endregion

        #region CG_StarPicture_SaveRedrawResult_Ask

        /// <summary>
        /// Request 136, again carrying only a star picture id.
        /// </summary>
        [Message(136), ProtoContract]
        public class CG_StarPicture_SaveRedrawResult_Ask
        {
            [ProtoMember(1, IsRequired = true)]
            public int starPictureId;

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }

        }

        #endregion

        #region GC_StarPicture_SaveRedrawResult_Ret

        /// <summary>
        /// Reply 137 with a result code and the star picture id. Both fields are always written.
        /// </summary>
        [Message(137), ProtoContract]
        public class GC_StarPicture_SaveRedrawResult_Ret
        {
            [ProtoMember(1, IsRequired = true)]
            public int result;

            [ProtoMember(2, IsRequired = true)]
            public int starPictureId;

            public bool resultSpecified
            {
                get { return this.result != null; }
            }

            public bool starPictureIdSpecified
            {
                get { return this.starPictureId != null; }
            }
        }

        #endregion

        #region GC_Create_Trap

        /// <summary>
        /// Trap creation notice with ids, a facing, an owner, an X/Z spawn point and an effect id.
        /// The field notes give each meaning.
        /// </summary>
        [Message(138), ProtoContract]
        public class GC_Create_Trap
        {
            /// <summary>
            /// 服务器的ObjId
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int m_ServerObjId;
            /// <summary>
            /// 陷阱模型ID
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public int m_ModelId;
            /// <summary>
            /// 朝向
            /// </summary>
            [ProtoMember(3, IsRequired = true)]
            public float m_FaceDir;
            /// <summary>
            /// 拥有者Id(召唤该陷阱的玩家)
            /// </summary>
            [ProtoMember(4, IsRequired = true)]
            public int m_OwnerId;
            /// <summary>
            /// 出生X
            /// </summary>
            [ProtoMember(5, IsRequired = true)]
            public float m_posX;
            /// <summary>
            /// 出生Z
            /// </summary>
            [ProtoMember(6, IsRequired = true)]
            public float m_posZ;
            /// <summary>
            /// 陷阱出生时的特效,改成配置表中
            /// </summary>
            [ProtoMember(7, IsRequired = true)]
            public int m_StartEffectId;

            /// <summary>
            /// All seven getters compare value types with null, so every tag from 1 to 7 is written
            /// on each send.
            /// </summary>
            public bool m_ServerObjIdSpecified
            {
                get { return this.m_ServerObjId != null; }
            }

            public bool m_ModelIdSpecified
            {
                get { return this.m_ModelId != null; }
            }

            public bool m_FaceDirSpecified
            {
                get { return this.m_FaceDir != null; }
            }

            public bool m_OwnerIdSpecified
            {
                get { return this.m_OwnerId != null; }
            }

            public bool m_posXSpecified
            {
                get { return this.m_posX != null; }
            }

            public bool m_posZSpecified
            {
                get { return this.m_posZ != null; }
            }

            public bool m_StartEffectIdSpecified
            {
                get { return this.m_StartEffectId != null; }
            }

        }

        #endregion

        #region GC_Sync_Coin

        /// <summary>
        /// Currency and resource snapshot spread over tags 1 to 39, each field an int, long or
        /// bool. Every member except m_IsNoTip is marked not required. The long members (m_Money,
        /// m_BindMoney and tags 26 to 32) can hold values beyond the int limit of 2,147,483,647.
        /// </summary>
        [Message(139), ProtoContract]
        public class GC_Sync_Coin
        {
            /// <summary>
            /// 通宝
            /// </summary>
            [ProtoMember(1, IsRequired = false)]
            public int m_YuanBao;

            /// <summary>
            /// 银币
            /// </summary>
            [ProtoMember(2, IsRequired = false)]
            public long m_Money;

            /// <summary>
            /// 绑定银币
            /// </summary>
            [ProtoMember(3, IsRequired = false)]
            public long m_BindMoney;

            /// <summary>
            /// 元气，不含购买的元气 (元气上限不算普攻获取的)
            /// </summary>
            [ProtoMember(4, IsRequired = false)]
            public int m_Sense;

            /// <summary>
            /// 体力
            /// </summary>
            [ProtoMember(5, IsRequired = false)]
            public int m_Vitality;

            /// <summary>
            /// 积分
            /// </summary>
            [ProtoMember(6, IsRequired = false)]
            public int m_Arena;

            /// <summary>
            /// 竞技点
            /// </summary>
            [ProtoMember(7, IsRequired = false)]
            public int m_PvpMoney;

            /// <summary>
            /// 侠义
            /// </summary>
            [ProtoMember(8, IsRequired = false)]
            public int m_Chivalrous;

            /// <summary>
            /// 组队币
            /// </summary>
            [ProtoMember(9, IsRequired = false)]
            public int m_TeamMoney;

            /// <summary>
            /// 卡牌积分
            /// </summary>
            [ProtoMember(10, IsRequired = false)]
            public int m_CardScore;

            /// <summary>
            /// 气魄值
            /// </summary>
            [ProtoMember(11, IsRequired = false)]
            public int m_LeaderValue;

            /// <summary>
            /// 用于指定TIPS是否被禁用
            /// </summary>
            [ProtoMember(12, IsRequired = true)]
            public bool m_IsNoTip;

            /// <summary>
            /// VIP等级
            /// </summary>
            [ProtoMember(13, IsRequired = false)]
            public int m_VipLvl;

            /// <summary>
            /// PK值
            /// </summary>
            [ProtoMember(14, IsRequired = false)]
            public int m_PkValue;

            /// <summary>
            /// 玩家的唯一索引，查询内存使用
            /// </summary>
            [ProtoMember(15, IsRequired = false)]
            public int m_ObjId;

            /// <summary>
            /// 宠物评分
            /// </summary>
            [ProtoMember(16, IsRequired = false)]
            public int m_PetPoint;

            /// <summary>
            /// 公会银币
            /// </summary>
            [ProtoMember(17, IsRequired = false)]
            public int m_GuildMoney;

            /// <summary>
            /// 绑定通宝
            /// </summary>
            [ProtoMember(18, IsRequired = false)]
            public int m_BindYuanBao;

            /// <summary>
            /// Tags in this class run without gaps from 1 to 39. protobuf-net matches fields on the
            /// wire by tag, so an existing number cannot be changed or reused without breaking
            /// readers of older data.
            /// </summary>
            [ProtoMember(19, IsRequired = false)]
            public int m_RuneSpar;

            [ProtoMember(20, IsRequired = false)]
            public int m_RuneExp;

            /// <summary>
            /// 聚魂s
            /// </summary>
            [ProtoMember(21, IsRequired = false)]
            public int m_JuHunExp;

            /// <summary>
            /// 聚魂s
            /// </summary>
            [ProtoMember(22, IsRequired = false)]
            public int m_JuHunStone;

            /// <summary>
            /// 聚魂s
            /// </summary>
            [ProtoMember(23, IsRequired = false)]
            public int m_JuHunSpar;

            /// <summary>
            /// 副本星星
            /// </summary>
            [ProtoMember(24, IsRequired = false)]
            public int m_CopySceneScore;

            /// <summary>
            /// An int, unlike the long point balances that follow on tags 26 to 32.
            /// </summary>
            [ProtoMember(25, IsRequired = false)]
            public int m_WorldCupPoint;

            /// <summary>
            /// 灵贡点
            /// </summary>
            [ProtoMember(26, IsRequired = false)]
            public long m_LingGongPoint;

            /// <summary>
            /// 灵玉点
            /// </summary>
            [ProtoMember(27, IsRequired = false)]
            public long m_LingYuPoint;

            /// <summary>
            /// 紫令宝点
            /// </summary>
            [ProtoMember(28, IsRequired = false)]
            public long m_LingBaoPointPurple;

            /// <summary>
            /// 青令宝点
            /// </summary>
            [ProtoMember(29, IsRequired = false)]
            public long m_LingBaoPointOrange;

            /// <summary>
            /// 白令宝点
            /// </summary>
            [ProtoMember(30, IsRequired = false)]
            public long m_LingBaoPointRed;

            /// <summary>
            /// 橙令宝点
            /// </summary>
            [ProtoMember(31, IsRequired = false)]
            public long m_LingBaoPointGold;

            /// <summary>
            /// 姻缘币
            /// </summary>
            [ProtoMember(32, IsRequired = false)]
            public long m_JieYuanPoint;

            /// <summary>
            /// Tags 33 to 39 use the same optional int form. The last three names drop the m_
            /// prefix but are tagged the same way.
            /// </summary>
            [ProtoMember(33, IsRequired = false)]
            public int m_ZhuanJingPoint;

            [ProtoMember(34, IsRequired = false)]
            public int m_TeZhiPoint;

            [ProtoMember(35, IsRequired = false)]
            public int m_GongChengPoint;

            [ProtoMember(36, IsRequired = false)]
            public int m_ChiJiPoint;

            [ProtoMember(37, IsRequired = false)]
            public int YiLuoZhanJingPoint;

            /// <summary>
            /// 阳币
            /// </summary>
            [ProtoMember(38, IsRequired = false)]
            public int YangPoint;

            /// <summary>
            /// 阴币
            /// </summary>
            [ProtoMember(39, IsRequired = false)]
            public int YinPoint;

            /// <summary>
            /// Every getter in this class tests an int, long or bool against null and is always
            /// true. So a sender writes all 39 tags each time, zeros included, and an unchanged
            /// balance cannot be left out through these getters.
            /// </summary>
            public bool m_YuanBaoSpecified
            {
                get { return this.m_YuanBao != null; }
            }

            public bool m_MoneySpecified
            {
                get { return this.m_Money != null; }
            }

            public bool m_BindMoneySpecified
            {
                get { return this.m_BindMoney != null; }
            }

            public bool m_SenseSpecified
            {
                get { return this.m_Sense != null; }
            }

            public bool m_VitalitySpecified
            {
                get { return this.m_Vitality != null; }
            }

            public bool m_ArenaSpecified
            {
                get { return this.m_Arena != null; }
            }

            public bool m_PvpMoneySpecified
            {
                get { return this.m_PvpMoney != null; }
            }

            public bool m_ChivalrousSpecified
            {
                get { return this.m_Chivalrous != null; }
            }

            public bool m_TeamMoneySpecified
            {
                get { return this.m_TeamMoney != null; }
            }

            public bool m_CardScoreSpecified
            {
                get { return this.m_CardScore != null; }
            }

            public bool m_LeaderValueSpecified
            {
                get { return this.m_LeaderValue != null; }
            }

            /// <summary>
            /// m_IsNoTip is the only member marked required. This getter, like the rest, always
            /// returns true.
            /// </summary>
            public bool m_IsNoTipSpecified
            {
                get { return this.m_IsNoTip != null; }
            }

            public bool m_VipLvlSpecified
            {
                get { return this.m_VipLvl != null; }
            }

            public bool m_PkValueSpecified
            {
                get { return this.m_PkValue != null; }
            }

            public bool m_ObjIdSpecified
            {
                get { return this.m_ObjId != null; }
            }

            public bool m_PetPointSpecified
            {
                get { return this.m_PetPoint != null; }
            }

            public bool m_GuildMoneySpecified
            {
                get { return this.m_GuildMoney != null; }
            }

            public bool m_BindYuanBaoSpecified
            {
                get { return this.m_BindYuanBao != null; }
            }

            public bool m_RuneSparSpecified
            {
                get { return this.m_RuneSpar != null; }
            }

            public bool m_RuneExpSpecified
            {
                get { return this.m_RuneExp != null; }
            }

            public bool m_JuHunExpSpecified
            {
                get { return this.m_JuHunExp != null; }
            }

            public bool m_JuHunStoneSpecified
            {
                get { return this.m_JuHunStone != null; }
            }

            public bool m_JuHunSparSpecified
            {
                get { return this.m_JuHunSpar != null; }
            }

            public bool m_CopySceneScoreSpecified
            {
                get { return this.m_CopySceneScore != null; }
            }

            public bool m_WorldCupPointSpecified
            {
                get { return this.m_WorldCupPoint != null; }
            }

            public bool m_LingGongPointSpecified
            {
                get { return this.m_LingGongPoint != null; }
            }

            public bool m_LingYuPointSpecified
            {
                get { return this.m_LingYuPoint != null; }
            }

            public bool m_LingBaoPointPurpleSpecified
            {
                get { return this.m_LingBaoPointPurple != null; }
            }

            public bool m_LingBaoPointOrangeSpecified
            {
                get { return this.m_LingBaoPointOrange != null; }
            }

            public bool m_LingBaoPointRedSpecified
            {
                get { return this.m_LingBaoPointRed != null; }
            }

            public bool m_LingBaoPointGoldSpecified
            {
                get { return this.m_LingBaoPointGold != null; }
            }

            public bool m_JieYuanPointSpecified
            {
                get { return this.m_JieYuanPoint != null; }
            }

            public bool m_ZhuanJingPointSpecified
            {
                get { return this.m_ZhuanJingPoint != null; }
            }

            public bool m_TeZhiPointSpecified
            {
                get { return this.m_TeZhiPoint != null; }
            }

            public bool m_GongChengPointSpecified
            {
                get { return this.m_GongChengPoint != null; }
            }

            public bool m_ChiJiPointSpecified
            {
                get { return this.m_ChiJiPoint != null; }
            }

            public bool YiLuoZhanJingPointSpecified
            {
                get { return this.YiLuoZhanJingPoint != null; }
            }

            public bool YangPointSpecified
            {
                get { return this.YangPoint != null; }
            }

            public bool YinPointSpecified
            {
                get { return this.YinPoint != null; }
            }

        }

        #endregion

        #region CG_StarSoulLevelUp

        /// <summary>
        /// Request 140 naming one star soul by Id.
        /// </summary>
        [Message(140), ProtoContract]
        public class CG_StarSoulLevelUp
        {
            /* 升级的星魂的ID */
            [ProtoMember(1, IsRequired = true)]
            public int Id;

            /// <summary>
            /// Always true, so an Id of 0 is still sent.
            /// </summary>
            public bool IdSpecified
            {
                get { return this.Id != null; }
            }


        }

        #endregion

        #region GC_StarSoulLevelUp

        /// <summary>
        /// Reply 141 pairing an Id with its new Level. Both getters below are always true, so both
        /// fields are always written.
        /// </summary>
        [Message(141), ProtoContract]
        public class GC_StarSoulLevelUp
        {
            /* 升级的星魂的等级的ID */
            [ProtoMember(1, IsRequired = true)]
            public int Id;

            /* 最新的等级 */
            [ProtoMember(2, IsRequired = true)]
            public int Level;
            public bool IdSpecified
            {
                get { return this.Id != null; }
            }

            public bool LevelSpecified
            {
                get { return this.Level != null; }
            }
        }

        #endregion

        #region CG_UnLockStarSoulUnit

        /// <summary>
        /// Request 142 with a single int Id under tag 1. The field layout matches
        /// CG_StarSoulLevelUp; only the message number differs.
        /// </summary>
        [Message(142), ProtoContract]
        public class CG_UnLockStarSoulUnit
        {
            [ProtoMember(1, IsRequired = true)]
            public int Id;


            public bool IdSpecified
            {
                get { return this.Id != null; }
            }


        }

        #endregion

        #region CG_ShowStarSoulModel

        /// <summary>
        /// Request 143 with one int m_Index, always written by its getter.
        /// </summary>
        [Message(143), ProtoContract]
        public class CG_ShowStarSoulModel
        {
            [ProtoMember(1, IsRequired = true)]
            public int m_Index;

            public bool m_IndexSpecified
            {
                get { return this.m_Index != null; }
            }
        }

        #endregion

        #region CG_DecomposeStarSoulItem

        /// <summary>
        /// Request 144 carrying a list of long values under tag 1 and nothing else. There is no
        /// Specified getter, and an empty list writes no bytes for this class.
        /// </summary>
        [Message(144), ProtoContract]
        public class CG_DecomposeStarSoulItem
        {
            [ProtoMember(1)]
            public List<long> List = new System.Collections.Generic.List<long>();
        }

        #endregion

        #region GC_Create_GroupPoint


        /// <summary>
        /// Notice 145 creating a group point with ids, an X/Z position, a facing, a model id, an
        /// owner id list and a lifetime. OwnerList has no Specified getter and starts as an empty
        /// list.
        /// </summary>
        [Message(145), ProtoContract]
        public class GC_Create_GroupPoint
        {
            /// <summary>
            /// ObjId（客户端前缀为 0x0C00000）
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int ObjId;

            /// <summary>
            /// groupPointId(关联GroupPoint表)
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public int GroupPointId;

            /// <summary>
            ///SceneGroupPointId（唯一Id）
            /// </summary>
            [ProtoMember(3, IsRequired = true)]
            public int SceneGroupPointId;
            /// <summary>
            ///队伍出生点位置X
            /// </summary>
            [ProtoMember(4, IsRequired = true)]
            public float PosX;
            /// <summary>
            ///队伍出生点位置Z
            /// </summary>
            [ProtoMember(5, IsRequired = true)]
            public float PosZ;
            /// <summary>
            ///朝向
            /// </summary>
            [ProtoMember(6, IsRequired = true)]
            public float FaceDir;
            /// <summary>
            /// 模型Id
            /// </summary>
            [ProtoMember(7, IsRequired = true)]
            public int ModelId;
            /// <summary>
            /// 拥有者ID
            /// </summary>
            [ProtoMember(8)]
            public List<int> OwnerList = new System.Collections.Generic.List<int>();
            /// <summary>
            /// 持续时间 默认是0
            /// </summary>
            [ProtoMember(9)]
            public long LifeTime;

            /// <summary>
            /// Always true, like each getter in this class.
            /// </summary>
            public bool ObjIdSpecified
            {
                get { return this.ObjId != null; }
            }

            public bool GroupPointIdSpecified
            {
                get { return this.GroupPointId != null; }
            }

            public bool SceneGroupPointIdSpecified
            {
                get { return this.SceneGroupPointId != null; }
            }

            public bool PosXSpecified
            {
                get { return this.PosX != null; }
            }

            public bool PosZSpecified
            {
                get { return this.PosZ != null; }
            }

            public bool FaceDirSpecified
            {
                get { return this.FaceDir != null; }
            }

            public bool ModelIdSpecified
            {
                get { return this.ModelId != null; }
            }

            /// <summary>
            /// LifeTime is a long with no IsRequired flag. Its getter is always true, so it never
            /// suppresses tag 9.
            /// </summary>
            public bool LifeTimeSpecified
            {
                get { return this.LifeTime != null; }
            }

        }

        #endregion

        #region GC_Skill_Progress_Bar

        /// <summary>
        /// Notice 146 with a skill id, a progress id and an object id. All three are always
        /// written.
        /// </summary>
        [Message(146), ProtoContract]
        public class GC_Skill_Progress_Bar
        {
            /// <summary>
            /// 技能id
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int SkillId;
            /// <summary>
            /// 0取消  其他进度条id
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public int ProgressId;
            /// <summary>
            /// obj
            /// </summary>
            [ProtoMember(3, IsRequired = true)]
            public int ObjId;

            /// <summary>
            /// Always true, so a SkillId of 0 is still sent.
            /// </summary>
            public bool SkillIdSpecified
            {
                get { return this.SkillId != null; }
            }

            public bool ProgressIdSpecified
            {
                get { return this.ProgressId != null; }
            }

            public bool ObjIdSpecified
            {
                get { return this.ObjId != null; }
            }

        }

        #endregion

        #region GC_AddTmpSkill

        /// <summary>
        /// Notice 147 adding one temporary skill by its ex id. GC_DeleteTmpSkill carries the same
        /// single field under message number 148.
        /// </summary>
        [Message(147), ProtoContract]
        public class GC_AddTmpSkill
        {
            /// <summary>
            /// 增加的炫舞模式或者为上一角色等待技能 临时技能对应static_Skill_ex表的exid
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int SkillExId;

            /// <summary>
            /// Always true, as an int is never null.
            /// </summary>
            public bool SkillExIdSpecified
            {
                get { return this.SkillExId != null; }
            }

        }

        #endregion

        #region GC_DeleteTmpSkill

        [Message(148), ProtoContract]
        public partial class GC_DeleteTmpSkill
        {
            /// <summary>
            /// 删除的临时技能对应static_Skill_ex表的exid
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public int SkillExId;
            /// <summary>
            /// Always true, so SkillExId is sent even when it is 0.
            /// </summary>
            public bool SkillExIdSpecified
            {
                get { return this.SkillExId != null; }
            }
        }

        #endregion
    }

    #endregion
}
