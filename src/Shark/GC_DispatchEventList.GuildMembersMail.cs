/*
 * Defines the protobuf-net message contracts for guild administration, guild search and
 * membership, guild upgrades and formations, mail, and a PVP end notice. Each contract is nested
 * in GC_DispatchEventList and bound to a numeric event id through the Message attribute. Most CG_
 * requests pair with a _Ret reply that usually leads with an Int32 Result at tag 1, and several
 * replies repeat the request's identifiers at later tags. Payload structures for guild, proposer,
 * announcement and mail data are shared from types nested in GC_SearchFriend_Ret. Every non-list
 * field has a companion Specified property that protobuf-net's Specified convention consults when
 * deciding whether to write the field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
    public partial class GC_DispatchEventList
    {
        #region 给别人的回应
        public partial class GC_AgreeInviteGuildToPlayer_Ret
        {
            /// <summary>
            /// Returns false only when Name holds null, so a reply built without a name leaves that
            /// member out of the encoded message; this partial part adds just this check to the
            /// type.
            /// </summary>
            public bool NameSpecified { get { return this.Name != null; } }
        };
        #region 掌门人或者副掌门的操作
        //添加玩家（如果在线立即发送通知）
        [Message((UInt16)Shark.EnumEventId.CG_ADDPLAYERGUILD)]
        [ProtoContract]
        public class CG_AddPlayerGuild
        {//申请宗门id	
            /// <summary>
            /// Tag numbers are the wire identity of each field; renumbering or reusing a tag here
            /// or in any contract below breaks decoding against peers still using the old numbers.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            /// <summary>
            /// GuildId is a non-nullable Int64, so comparing it with null is always false and this
            /// property always returns true. The field therefore counts as present even when it is
            /// 0. The same holds for every Specified property on an Int32, Int64 or Boolean field
            /// in this file.
            /// </summary>
            public bool GuildIdSpecified { get { return this.GuildId != null; } }//添加哪个玩家
            [ProtoMember(2, IsRequired = true)]
            public System.Int64 AddedPlayerId;
            public bool AddedPlayerIdSpecified { get { return this.AddedPlayerId != null; } }
        };
        /// <summary>
        /// Reply to the add request. Tag 4 echoes the player id from the request, while tags 2 and
        /// 3 carry the guild id and a full guild snapshot, so one message gives the receiver both
        /// the outcome and the updated guild.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_ADDPLAYERGUILD_RET)]

        [ProtoContract]
        public class GC_AddPlayerGuild_Ret
        {//0是加入1是拒绝
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }//宗门id		
            [ProtoMember(2, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }//宗门信息
            [ProtoMember(3, IsRequired = true)]
            
            public GC_SearchFriend_Ret.SMDGuildData GuildData;
            /// <summary>
            /// GuildData is a reference field, so unlike the numeric members of this reply, its
            /// presence depends on the value: this returns false when no snapshot was assigned.
            /// </summary>
            public bool GuildDataSpecified { get { return this.GuildData != null; } }//同意谁
            [ProtoMember(4, IsRequired = true)]
            public System.Int64 AddedPlayerId;
            public bool AddedPlayerIdSpecified { get { return this.AddedPlayerId != null; } }
        };
        /// <summary>
        /// Same shape as CG_AddPlayerGuild: guild id at tag 1, target player at tag 2.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_REFUSEPLAYERGUILD)]
        [ProtoContract]
        public class CG_RefusePlayerGuild
        {//宗门ID	
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }//拒绝谁	
            [ProtoMember(2, IsRequired = true)]
            public System.Int64 RefusedPlayerId;
            public bool RefusedPlayerIdSpecified { get { return this.RefusedPlayerId != null; } }
        };
        /// <summary>
        /// Besides the result and the refused id, this reply carries a proposer list at tag 3 with
        /// the same element type as GC_GetGuildProposers_Ret, so the applicant view can be rebuilt
        /// from the refusal reply itself.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_REFUSEPLAYERGUILD_RET)]
        [ProtoContract]
        public class GC_RefusePlayerGuild_Ret
        {//0是成功
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }//拒绝谁	
            [ProtoMember(2, IsRequired = true)]
            public System.Int64 RefusedPlayerId;
            public bool RefusedPlayerIdSpecified { get { return this.RefusedPlayerId != null; } }
            //宗门申请列表
            [ProtoMember(3)]
            public System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildProposer> Proposers = new System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildProposer>();
        };
        /// <summary>
        /// Same two-field shape as the add and refuse requests, with the removed player at tag 2.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_DELETEPLAYERGUILD)]
        [ProtoContract]
        public class CG_DeletePlayerGuild
        {//宗门ID	
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }//删除谁	
            [ProtoMember(2, IsRequired = true)]
            public System.Int64 DeletedPlayerId;
            public bool DeletedPlayerIdSpecified { get { return this.DeletedPlayerId != null; } }
        };
        /// <summary>
        /// Uses the same four-tag layout as GC_AddPlayerGuild_Ret, with the removed player at tag
        /// 4, so code reading either reply finds the guild snapshot at tag 3.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_DELETEPLAYERGUILD_RET)]
        [ProtoContract]
        public class GC_DeletePlayerGuild_Ret
        {//0成功
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }//宗门id	
            [ProtoMember(2, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }//宗门信息
            [ProtoMember(3, IsRequired = true)]

            public GC_SearchFriend_Ret.SMDGuildData GuildData;
            public bool GuildDataSpecified { get { return this.GuildData != null; } }//删除谁	
            [ProtoMember(4, IsRequired = true)]
            public System.Int64 DeletedPlayerId;
            public bool DeletedPlayerIdSpecified { get { return this.DeletedPlayerId != null; } }
        };
        /// <summary>
        /// One request carries both sides of a position change within a single guild.
        /// GC_ChangePositionGuild_Ret repeats these four values at tags 2 to 5, shifted one tag
        /// after its Result.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_CHANGEPOSITIONGUILD)]
        [ProtoContract]
        public class CG_ChangePositionGuild
        {//宗门ID	
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }//职位	
            [ProtoMember(2, IsRequired = true)]
            public System.Int32 GuildPosition;
            public bool GuildPositionSpecified { get { return this.GuildPosition != null; } }//提拔为谁	
            [ProtoMember(3, IsRequired = true)]
            public System.Int64 UpPlayerId;
            public bool UpPlayerIdSpecified { get { return this.UpPlayerId != null; } }//替换谁	
            [ProtoMember(4, IsRequired = true)]
            public System.Int64 DownPlayerId;
            public bool DownPlayerIdSpecified { get { return this.DownPlayerId != null; } }
        };
        /// <summary>
        /// Because the reply echoes GuildId, GuildPosition and both player ids, it can be matched
        /// to its request even when several position changes are outstanding.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_CHANGEPOSITIONGUILD_RET)]
        [ProtoContract]
        public class GC_ChangePositionGuild_Ret
        {//更改职位返回。0成功1失败冲突2权限不够
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }//宗门ID	
            [ProtoMember(2, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }//对应的职位	
            [ProtoMember(3, IsRequired = true)]
            public System.Int32 GuildPosition;
            public bool GuildPositionSpecified { get { return this.GuildPosition != null; } }//提拔为谁	
            [ProtoMember(4, IsRequired = true)]
            public System.Int64 UpPlayerId;
            public bool UpPlayerIdSpecified { get { return this.UpPlayerId != null; } }//替换谁	
            [ProtoMember(5, IsRequired = true)]
            public System.Int64 DownPlayerId;
            public bool DownPlayerIdSpecified { get { return this.DownPlayerId != null; } }
        };
        /// <summary>
        /// Carries only the guild id and no desired setting, so the new state is decided by the
        /// receiver; the resulting state comes back in IsAutoAccept of the reply.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_SETGUILDAUTOACCEPT)]
        [ProtoContract]
        public class CG_SetGuildAutoAccept
        {//宗门ID	
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_SETGUILDAUTOACCEPT_RET)]
        [ProtoContract]
        public class GC_SetGuildAutoAccept_Ret
        {//成功0不成功其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }//是否需要掌门验证
            /// <summary>
            /// Read together with Result. Because the Specified check cannot tell false from unset,
            /// a false here is always a reported state, not a missing value.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public System.Boolean IsAutoAccept;
            public bool IsAutoAcceptSpecified { get { return this.IsAutoAccept != null; } }
        };
        #endregion

        #region 玩家操作
        //宗门名字或者才len0位
        [Message((UInt16)Shark.EnumEventId.CG_SEARCHGUILD)]
        [ProtoContract]
        public class CG_SearchGuild
        {//没有进入
            /// <summary>
            /// A single string serves both search types chosen at tag 2. For a level search the
            /// level must travel as text, for example SearchType 1 with SearchString "5". A null
            /// string is the only way this member is reported as absent.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.String SearchString;
            public bool SearchStringSpecified { get { return this.SearchString != null; } }//搜索类型0名字1等级	
            [ProtoMember(2, IsRequired = true)]
            public System.Int32 SearchType;
            public bool SearchTypeSpecified { get { return this.SearchType != null; } }
        };
        /// <summary>
        /// Returns guild ids only, not guild data. The list is created empty at construction, so a
        /// reply with no matches decodes to an empty list rather than null.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_SEARCHGUILD_RET)]
        [ProtoContract]
        public class GC_SearchGuild_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            //宗门ID
            [ProtoMember(2)]
            public System.Collections.Generic.List<System.Int64> GuildId = new System.Collections.Generic.List<System.Int64>();
        };
        /// <summary>
        /// The only field is an optional string. Left null, blankSpecified is false and the request
        /// encodes to an empty body, which is enough because the event id alone identifies the
        /// request.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_QUICKAPPLYGUILD)]
        [ProtoContract]
        public class CG_QuickApplyGuild
        {//发送为空表示要加入，发送name即为不改奥
            [ProtoMember(1, IsRequired = false)]
            public System.String blank;
            public bool blankSpecified { get { return this.blank != null; } }
        };
        /// <summary>
        /// Pairs a list of guild ids with an optional name. Only GuildName can be omitted; Result
        /// is always written.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_QUICKAPPLYGUILD_RET)]
        [ProtoContract]
        public class GC_QuickApplyGuild_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            //宗门ID其中一个
            [ProtoMember(2)]
            public System.Collections.Generic.List<System.Int64> GuildId = new System.Collections.Generic.List<System.Int64>();
            //宗门名字
            [ProtoMember(3, IsRequired = false)]
            public System.String GuildName;
            /// <summary>
            /// False only for a null name, so a failed apply can leave GuildName out entirely.
            /// </summary>
            public bool GuildNameSpecified { get { return this.GuildName != null; } }
        };
        /// <summary>
        /// Asks for the inheritor of the guild given at tag 1; the answer is a name, not a player
        /// id.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_GETGUILDINHERITOR)]
        [ProtoContract]
        public class CG_GetGuildInheritor
        {
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_GETGUILDINHERITOR_RET)]
        [ProtoContract]
        public class GC_GetGuildInheritor_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            /// <summary>
            /// Optional and string-typed, so a sender with no inheritor to report can leave it null
            /// and the field is omitted; readers must treat null as absent.
            /// </summary>
            [ProtoMember(2, IsRequired = false)]
            public System.String InheritorName;
            public bool InheritorNameSpecified { get { return this.InheritorName != null; } }
        };
        /// <summary>
        /// Carries only the guild id; the reply carries only a Result code, with no guild or player
        /// data to refresh.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_QUITGUILD)]
        [ProtoContract]
        public class CG_QuitGuild
        {
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_QUITGUILD_RET)]
        [ProtoContract]
        public class GC_QuitGuild_Ret
        {          //成功0在统治不能退出3任何职位都不能退出
            /// <summary>
            /// No identifiers are echoed, so a receiver must relate this code to the quit request
            /// it sent.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        #endregion

        #region 宗门成员查看
        /// <summary>
        /// Same empty-body pattern as CG_QuickApplyGuild. No guild id is sent, unlike
        /// CG_GetAllGuildMembersData, and the reply can hold several guild records.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_GETALLGUILDDATA)]

        [ProtoContract]
        public class CG_GetAllGuildData
        {
            [ProtoMember(1, IsRequired = false)]
            public System.String blank;
            public bool blankSpecified { get { return this.blank != null; } }
        };
        /// <summary>
        /// The list is preallocated, so a failed or empty result still decodes to a non-null list;
        /// check Result before using its entries.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_GETALLGUILDDATA_RET)]
        [ProtoContract]
        public class GC_GetAllGuildData_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            //宗门详细数据
            [ProtoMember(2)]
            public System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildData> GuildData = new System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildData>();
        };
        /// <summary>
        /// Asks for one guild by id; the reply returns a single SMDGuildData rather than a list.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_GETALLGUILDMEMBERSDATA)]

        [ProtoContract]
        public class CG_GetAllGuildMembersData
        {//宗门ID	
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_GETALLGUILDMEMBERSDATA_RET)]

        [ProtoContract]
        public class GC_GetAllGuildMembersData_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }//宗门详细数据
            /// <summary>
            /// A required reference field; GuildDataSpecified returns false when no guild record is
            /// assigned, for example on a failed lookup.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public GC_SearchFriend_Ret.SMDGuildData GuildData;
            public bool GuildDataSpecified { get { return this.GuildData != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.CG_GETGUILDANNOUNCEMENT)]

        [ProtoContract]
        public class CG_GetGuildAnnouncement
        {//宗门ID	
            /// <summary>
            /// Requests announcements for one guild; they come back as a list at tag 2 of the
            /// reply.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_GETGUILDANNOUNCEMENT_RET)]

        [ProtoContract]
        public class GC_GetGuildAnnouncement_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            /// <summary>
            /// Preallocated like the other lists here, so zero announcements decode as an empty
            /// list.
            /// </summary>
            [ProtoMember(2)]
            public System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildAnnouncement> Announcement = new System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildAnnouncement>();
        };
        //列表   开始1
        [Message((UInt16)Shark.EnumEventId.CG_GETGUILDPROPOSERS)]

        [ProtoContract]
        public class CG_GetGuildProposers
        {//宗门ID	
            /// <summary>
            /// Asks for the pending applicant list of one guild; entries use the same proposer type
            /// as the refusal reply.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_GETGUILDPROPOSERS_RET)]

        [ProtoContract]
        public class GC_GetGuildProposers_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            //宗门申请列表
            [ProtoMember(2)]
            public System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildProposer> Proposers = new System.Collections.Generic.List<GC_SearchFriend_Ret.SMDGuildProposer>();
        };
        [Message((UInt16)Shark.EnumEventId.CG_CLEARGUILDPROPOSERS)]

        [ProtoContract]
        public class CG_ClearGuildProposers
        {//宗门ID	
            /// <summary>
            /// Clears all pending applicants of the given guild; the reply returns only a Result
            /// code and no updated list.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_CLEARGUILDPROPOSERS_RET)]

        [ProtoContract]
        public class GC_ClearGuildProposers_Ret
        {//成功0失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.CG_SETGUILDDESC)]

        [ProtoContract]
        public class CG_SetGuildDesc
        {//更改后宗门公告到达开始的位置
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
            /// <summary>
            /// Desc is a string, so DescSpecified is false only when it is null; any non-null text,
            /// even short text, is written.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public System.String Desc;
            public bool DescSpecified { get { return this.Desc != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_SETGUILDDESC_RET)]

        [ProtoContract]
        public class GC_SetGuildDesc_Ret
        {//成功0其他失败
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        /// <summary>
        /// Same shape as CG_SetGuildDesc, with the Weixing string at tag 2 instead of a
        /// description.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_SETGUILDWX)]

        [ProtoContract]
        public class CG_SetGuildWx
        {//宗门ID	
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
            [ProtoMember(2, IsRequired = true)]
            public System.String Weixing;
            public bool WeixingSpecified { get { return this.Weixing != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_SETGUILDWX_RET)]

        [ProtoContract]
        public class GC_SetGuildWx_Ret
        {//成功0其他失败
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        /// <summary>
        /// Needs only the guild id; the reply returns the resulting level and capital alongside
        /// Result.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_UPGRADEGUILD)]
        [ProtoContract]
        public class CG_UpgradeGuild
        { // 宗门ID	
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_UPGRADEGUILD_RET)]
        [ProtoContract]
        public class GC_UpgradeGuild_Ret
        { //0成功 
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }//当前宗门等级	
            /// <summary>
            /// Level and capital at tags 2 and 3 let the receiver refresh both values without a
            /// follow-up query.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public System.Int32 GuildLevel;
            public bool GuildLevelSpecified { get { return this.GuildLevel != null; } }//当前宗门资产	
            [ProtoMember(3, IsRequired = true)]
            public System.Int32 GuildCapital;
            public bool GuildCapitalSpecified { get { return this.GuildCapital != null; } }
        };
        /// <summary>
        /// 升级阵法
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_UPGRADEFORMATION)]
        [ProtoContract]
        public class CG_UpgradeFormation
        {
            /// <summary>
            /// Unlike CG_UpgradePlayerFormation, this request carries no guild id, only a single
            /// Int32 Type.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Type;
            public bool TypeSpecified { get { return this.Type != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_UPGRADEFORMATION_RET)]
        [ProtoContract]
        public class GC_UpgradeFormation_Ret
        {
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        /// <summary>
        /// 升级人间阵法
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.CG_UPGRADEPLAYERFORMATION)]
        [ProtoContract]
        public class CG_UpgradePlayerFormation
        {
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }

            /// <summary>
            /// The same index is echoed at tag 2 of GC_UpgradePlayerFormation_Ret, so replies can
            /// be tied to the formation they concern.
            /// </summary>
            [ProtoMember(2, IsRequired = true)]
            public System.Int32 FormationIndex;
            public bool FormationIndexSpecified { get { return this.FormationIndex != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_UPGRADEPLAYERFORMATION_RET)]
        [ProtoContract]
        public class GC_UpgradePlayerFormation_Ret
        {
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }

            [ProtoMember(2, IsRequired = true)]
            public System.Int32 FormationIndex;
            public bool FormationIndexSpecified { get { return this.FormationIndex != null; } }

            
            /// <summary>
            /// Declared optional, but MoneyTypeSpecified always returns true, so the field is
            /// reported as present whatever its value, including 0.
            /// </summary>
            [ProtoMember(3, IsRequired = false)]
            public System.Int32 MoneyType;
            public bool MoneyTypeSpecified { get { return this.MoneyType != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.CG_GETNEWBASEATTR)]

        [ProtoContract]
        public class CG_GetNewBaseAttr
        {
            /// <summary>
            /// The only request field; the reply carries seven attribute values and no Result.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Param1;
            public bool Param1Specified { get { return this.Param1 != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_GETNEWBASEATTR_RET)]

        [ProtoContract]
        public class GC_GetNewBaseAttr_Ret
        {
            /// <summary>
            /// Unlike the other replies, tag 1 here is an attribute value rather than a Result
            /// code. All seven Int32 fields always count as present, so zeros are sent explicitly.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 BaseMaxHp;
            public bool BaseMaxHpSpecified { get { return this.BaseMaxHp != null; } }
            [ProtoMember(2, IsRequired = true)]
            public System.Int32 BasePMDefence;
            public bool BasePMDefenceSpecified { get { return this.BasePMDefence != null; } }
            [ProtoMember(3, IsRequired = true)]
            public System.Int32 PMAttack;
            public bool PMAttackSpecified { get { return this.PMAttack != null; } }
            [ProtoMember(4, IsRequired = true)]
            public System.Int32 BaseMiss;
            public bool BaseMissSpecified { get { return this.BaseMiss != null; } }
            [ProtoMember(5, IsRequired = true)]
            public System.Int32 BaseHit;
            public bool BaseHitSpecified { get { return this.BaseHit != null; } }
            [ProtoMember(6, IsRequired = true)]
            public System.Int32 ElemAttack;
            public bool ElemAttackSpecified { get { return this.ElemAttack != null; } }
            [ProtoMember(7, IsRequired = true)]
            public System.Int32 ElemDefence;
            public bool ElemDefenceSpecified { get { return this.ElemDefence != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.CG_GETDIVIDEND)]

        [ProtoContract]
        public class CG_GetDividend
        {
            /// <summary>
            /// Requests a dividend for the guild at tag 1; the reply returns only a Result code.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 GuildId;
            public bool GuildIdSpecified { get { return this.GuildId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_GETDIVIDEND_RET)]

        [ProtoContract]
        public class GC_GetDividend_Ret
        {
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        #endregion

        #region 邮件
        //新邮件
        [Message((UInt16)Shark.EnumEventId.GC_SYNC_MAILDATA)]
        [ProtoContract]
        public class GC_Sync_MailData
        {//更新的邮件信息
            /// <summary>
            /// The single Type at tag 2 applies to the whole batch in Mails, so removals and
            /// updates must go in separate messages. Because Type is always reported present, a
            /// Type of 0 is sent explicitly rather than inferred from absence.
            /// </summary>
            [ProtoMember(1)]
            public System.Collections.Generic.List<GC_SearchFriend_Ret.SMDMailData> Mails = new System.Collections.Generic.List<GC_SearchFriend_Ret.SMDMailData>();
            //类型0是删除1是更新2是纯纯刷新
            [ProtoMember(2, IsRequired = false)]
            public System.Int32 Type;
            public bool TypeSpecified { get { return this.Type != null; } }
        };
        //新邮件
        [Message((UInt16)Shark.EnumEventId.GC_NEWMAILNOTIFY)]
        [ProtoContract]
        public class GC_NewMailNotify
        {//0是成功
            /// <summary>
            /// Pushed without a preceding request. It carries only a code and no mail data;
            /// GC_Sync_MailData carries the mail contents.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.CG_OPENMAIL)]
        [ProtoContract]
        public class CG_OpenMail
        {//邮件ID
            /// <summary>
            /// Opens exactly one mail, while the attachment and delete requests take lists of ids.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int64 MailGuid;
            public bool MailGuidSpecified { get { return this.MailGuid != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_OPENMAIL_RET)]
        [ProtoContract]
        public class GC_OpenMail_Ret
        {//0成功1失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.CG_GETMAILATTACHMENT)]
        [ProtoContract]
        public class CG_GetMailAttachment
        {//邮件ID
            /// <summary>
            /// A list of mail ids, so attachments from several mails can be claimed in one request;
            /// an empty list asks for nothing.
            /// </summary>
            [ProtoMember(1)]
            public System.Collections.Generic.List<System.Int64> MailGuid = new System.Collections.Generic.List<System.Int64>();
        };
        [Message((UInt16)Shark.EnumEventId.GC_GETMAILATTACHMENT_RET)]
        [ProtoContract]
        public class GC_GetMailAttachment_Ret
        {//0成功1失败其他
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            // 取出附件后更新的邮件数据，如果只有一个发过来可以直接刷新不需要采用上面的
            [ProtoMember(2, IsRequired = true)]
            public GC_SearchFriend_Ret.SMDMailData MailData;
            /// <summary>
            /// MailData holds a single record even though the request can name several mails.
            /// MailDataSpecified is false when it is null.
            /// </summary>
            public bool MailDataSpecified { get { return this.MailData != null; } }
            // 取出附件列表
            [ProtoMember(3)]
            public System.Collections.Generic.List<GC_SearchFriend_Ret.SMDMailAttachment> MailAttachments = new System.Collections.Generic.List<GC_SearchFriend_Ret.SMDMailAttachment>();
        };
        [Message((UInt16)Shark.EnumEventId.CG_DELETEMAIL)]
        [ProtoContract]
        public class CG_DeleteMail
        {//邮件ID
            /// <summary>
            /// Takes a list of ids like CG_GetMailAttachment; the list starts empty, so a request
            /// built without adding ids encodes no entries.
            /// </summary>
            [ProtoMember(1)]
            public System.Collections.Generic.List<System.Int64> MailGuid = new System.Collections.Generic.List<System.Int64>();
        };
        /// <summary>
        /// Registered under the MAIL_LEAVE event id rather than a CG_ prefixed id, so dispatch by
        /// id must use that value for this request.
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.MAIL_LEAVE)]
        [ProtoContract]
        public class CG_LeaveForMailNpc
        {
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 NpcId;
            public bool NpcIdSpecified { get { return this.NpcId != null; } }
        };
        [Message((UInt16)Shark.EnumEventId.GC_LEAVEFORMAILNPC_RET)]
        [ProtoContract]
        public class GC_LeaveForMailNpc_Ret
        {
            /// <summary>
            /// Echoes NpcId at tag 2 after Result, letting the receiver tell which NPC the outcome
            /// refers to.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Int32 Result;
            public bool ResultSpecified { get { return this.Result != null; } }
            [ProtoMember(2, IsRequired = true)]
            public System.Int32 NpcId;
            public bool NpcIdSpecified { get { return this.NpcId != null; } }
        };
        #endregion

        ///////////////////////////////////////壕通知
        /// <summary>
        /// PVP结束通知
        /// </summary>
        [Message((UInt16)Shark.EnumEventId.GC_PVPEND)]
        [ProtoContract]
        public class GC_PvpEnd
        {
            /// <summary>
            /// The field name is lowercase, unlike the other fields here. endSpecified always
            /// returns true, so a false value is sent explicitly.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public System.Boolean end;
            public bool endSpecified  { get { return this.end != null; } }
        };
        #endregion
    }
}
