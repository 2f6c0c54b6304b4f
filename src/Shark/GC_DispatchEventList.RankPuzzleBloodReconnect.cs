/*
 * Declares protobuf-net wire contracts for a group of messages, nested inside GC_SearchFriend_Ret
 * within the partial GC_DispatchEventList. The Message attribute gives each class a distinct
 * number, running consecutively from 482 to 521. The classes hold no logic. A serializer fills or
 * reads their fields, and the wire layout comes from the ProtoMember numbers, not from the field
 * names. Most fields are paired with a NameSpecified property that protobuf-net checks before
 * writing. That property is always true for value-type fields, and false for a string, byte array
 * or nested message field only while it is null. List members start empty so that decoded repeated
 * entries are appended, and GC_Tips alone uses nullable backing fields to record whether an
 * optional value was ever set.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;
namespace Shark
{
    public partial class GC_DispatchEventList
    {
        public partial class GC_SearchFriend_Ret
        {
            /// <summary>
            /// One teammate's position record; GC_RetTeamerPosits carries a list of these. Its five
            /// fields are numbered 1 to 5, and renumbering any of them changes the wire layout for
            /// every peer that shares this contract.
            /// </summary>
            [Message(482)]
            [global::ProtoBuf.ProtoContract]
            public class TeamerPosits
            {
                /// <summary>
                /// TwosComplement on a long writes a plain varint rather than a zigzag one, so a
                /// negative value costs ten bytes. IsRequired = true makes protobuf-net write the
                /// field even when it is 0.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public long UserGuid;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool IsLeader;
                [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 SceneId;
                /// <summary>
                /// Only X and Z are carried here; the record has no third coordinate member.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public float X;
                [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public float Z;
                public bool UserGuidSpecified
                {
                    // A long can never equal null, so this comparison is always true. protobuf-net
                    // therefore never skips UserGuid because of this property. Every other
                    // Specified property on a value-type field in this file works the same way.
                    get { return this.UserGuid != null; }
                }
                public bool IsLeaderSpecified
                {
                    get { return this.IsLeader != null; }
                }
                public bool SceneIdSpecified
                {
                    get { return this.SceneId != null; }
                }
                public bool XSpecified
                {
                    get { return this.X != null; }
                }
                public bool ZSpecified
                {
                    get { return this.Z != null; }
                }
            }

            /// <summary>
            /// Wraps a variable number of TeamerPosits records in a single message under field 1.
            /// </summary>
            [Message(483)]
            [global::ProtoBuf.ProtoContract]
            public class GC_RetTeamerPosits
            {
                /// <summary>
                /// The list is created up front so a new or decoded message never holds a null
                /// list. Decoding appends one TeamerPosits per field-1 entry, and an empty list
                /// writes nothing, so a receiver reads zero teammates rather than null.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1)]
                public List<TeamerPosits> Data = new List<TeamerPosits>();
            }

            /// <summary>
            /// The only class here that can tell an unset optional number apart from an explicit
            /// zero, which it does through the nullable backing fields behind TipsType and
            /// IntParam1.
            /// </summary>
            [Message(484)]
            [global::ProtoBuf.ProtoContract]
            public class GC_Tips
            {
                /// <summary>
                /// A required string written with the default length-delimited format. While it is
                /// null, StrContentSpecified reports false.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string StrContent;

                /// <summary>
                /// Unlike TipsType and IntParam1, this optional field is a plain int, so
                /// ChannelIdSpecified is always true and an unset channel cannot be told apart from
                /// channel 0.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 ChannelId;

                /// <summary>
                /// The getter turns an unset value into 0. For example, on a new GC_Tips, TipsType
                /// reads 0 and TipsTypeSpecified is false. After TipsType = 0 the read is still 0,
                /// but TipsTypeSpecified becomes true, so the zero now counts as present.
                /// </summary>
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 TipsType { get { return _TipsType ?? 0; } set { _TipsType = value; } }
                /// <summary>
                /// Stays null until the TipsType setter runs, whether it is called by code or by
                /// the deserializer, because the ProtoMember attribute sits on the property.
                /// </summary>
                private Int32? _TipsType;

                /// <summary>
                /// Uses the same nullable-backing pattern as TipsType: reads fall back to 0, and
                /// IntParam1Specified tells whether a value was ever assigned.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 IntParam1 { get { return _IntParam1 ?? 0; } set { _IntParam1 = value; } }
                private Int32? _IntParam1;

                public bool StrContentSpecified
                {
                    get { return this.StrContent != null; }
                }
                public bool ChannelIdSpecified
                {
                    get { return this.ChannelId != null; }
                }
                public bool TipsTypeSpecified
                {
                    // Checks the backing field instead of TipsType, since the int property itself
                    // can never be null. That is what makes this property meaningful, unlike the
                    // value-type checks elsewhere.
                    get { return this._TipsType != null; }
                }
                public bool IntParam1Specified
                {
                    get { return this._IntParam1 != null; }
                }
            }
            /// <summary>
            /// A single-field message carrying a mission number.
            /// </summary>
            [Message(485)]
            [global::ProtoBuf.ProtoContract]
            public class CG_MissionTimeOutCheck
            {
                /// <summary>
                /// Required, so the value is written even when MissionId is 0.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 MissionId;
                public bool MissionIdSpecified
                {
                    get { return this.MissionId != null; }
                }
            }
            /// <summary>
            /// Carries a required Type plus two optional values. ItemId is an int and BindMoney is
            /// a 64-bit varint.
            /// </summary>
            [Message(486)]
            [global::ProtoBuf.ProtoContract]
            public class GC_TreasureMapRet
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Type;
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 ItemId;
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int64 BindMoney;
                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
                public bool ItemIdSpecified
                {
                    get { return this.ItemId != null; }
                }
                public bool BindMoneySpecified
                {
                    get { return this.BindMoney != null; }
                }
            }
            /// <summary>
            /// Holds only a mission number under field 1, with the same layout as
            /// CG_MissionTimeOutCheck.
            /// </summary>
            [Message(487)]
            [global::ProtoBuf.ProtoContract]
            public class GC_AbandonMission
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 MissionId;
                public bool MissionIdSpecified
                {
                    get { return this.MissionId != null; }
                }
            }
            /// <summary>
            /// Holds the Id and Group pair. GC_RankListRet carries the same two values under the
            /// same field numbers 1 and 2.
            /// </summary>
            [Message(488)]
            [global::ProtoBuf.ProtoContract]
            public class CG_RankListAsk
            {
                /// <summary>
                /// Both fields are required, so a zero Id or Group is still written explicitly.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Id;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Group;
                public bool IdSpecified
                {
                    get { return this.Id != null; }
                }
                public bool GroupSpecified
                {
                    get { return this.Group != null; }
                }
            }
            /// <summary>
            /// Repeats Id and Group under numbers 1 and 2 and adds the repeated entries under
            /// number 3. Keeping those numbers unchanged lets both messages be read with one shape.
            /// </summary>
            [Message(489)]
            [global::ProtoBuf.ProtoContract]
            public class GC_RankListRet
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Id;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Group;
                public bool IdSpecified
                {
                    get { return this.Id != null; }
                }
                public bool GroupSpecified
                {
                    get { return this.Group != null; }
                }

                /// <summary>
                /// Starts empty. Each field-3 entry in the payload is decoded as one SMDRankUnit
                /// and appended in arrival order.
                /// </summary>
                [global::ProtoBuf.ProtoMember(3)]
                public List<SMDRankUnit> RankList = new List<SMDRankUnit>();
            }

            /// <summary>
            /// A single-field message holding a scene buff id.
            /// </summary>
            [Message(490)]
            [global::ProtoBuf.ProtoContract]
            public class CG_ActiveSceneBuff
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int SceneBuffId;
                public bool SceneBuffIdSpecified
                {
                    get { return this.SceneBuffId != null; }
                }
            }
            /// <summary>
            /// Holds three counters exactly as received. Any relation between CurNum and TotalNum
            /// is left to the code that reads them.
            /// </summary>
            [Message(491)]
            [global::ProtoBuf.ProtoContract]
            public class GC_CSprocess
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ProcessId;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int TotalNum;
                [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int CurNum;
                public bool ProcessIdSpecified
                {
                    get { return this.ProcessId != null; }
                }
                public bool TotalNumSpecified
                {
                    get { return this.TotalNum != null; }
                }
                public bool CurNumSpecified
                {
                    get { return this.CurNum != null; }
                }
            }
            /// <summary>
            /// A single required Id under field 1.
            /// </summary>
            [Message(492)]
            [global::ProtoBuf.ProtoContract]
            public class GC_CloseCSprocess
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Id;
                public bool IdSpecified
                {
                    get { return this.Id != null; }
                }
            }
            /// <summary>
            /// Pairs a mission with an answer id. MissionId takes field 1 here, while
            /// GC_ShowPuzzleNext puts MissionId under field 2, so field numbers cannot be copied
            /// between these classes.
            /// </summary>
            [Message(493)]
            [global::ProtoBuf.ProtoContract]
            public class CG_MissionAnswerPuzzle
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int MissionId;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int AnswerId;
                public bool MissionIdSpecified
                {
                    get { return this.MissionId != null; }
                }
                public bool AnswerIdSpecified
                {
                    get { return this.AnswerId != null; }
                }
            }
            /// <summary>
            /// The round config id is field 1 and the mission id is field 2, the reverse of the
            /// order in CG_MissionAnswerPuzzle.
            /// </summary>
            [Message(494)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ShowPuzzleNext
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int MissionRoundConfigId;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int MissionId;
                public bool MissionRoundConfigIdSpecified
                {
                    get { return this.MissionRoundConfigId != null; }
                }
                public bool MissionIdSpecified
                {
                    get { return this.MissionId != null; }
                }
            }
            /// <summary>
            /// Carries only the round config id, under the same field number 1 that
            /// GC_ShowPuzzleNext uses.
            /// </summary>
            [Message(495)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ShowPuzzleEnd
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int MissionRoundConfigId;
                public bool MissionRoundConfigIdSpecified
                {
                    get { return this.MissionRoundConfigId != null; }
                }
            }
            /// <summary>
            /// Carries two required ints plus an optional string.
            /// </summary>
            [Message(496)]
            [global::ProtoBuf.ProtoContract]
            public class GC_BossCallTheRoll
            {
                /// <summary>
                /// nIdString is declared as an int and encoded as a varint, whatever its name
                /// implies.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nIdString;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int ChannelId;
                /// <summary>
                /// Optional string. UserNameSpecified is false while it is null, so protobuf-net
                /// leaves it out of the payload.
                /// </summary>
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string UserName;
                public bool nIdStringSpecified
                {
                    get { return this.nIdString != null; }
                }
                public bool ChannelIdSpecified
                {
                    get { return this.ChannelId != null; }
                }
                public bool UserNameSpecified
                {
                    get { return this.UserName != null; }
                }
            }
            /// <summary>
            /// A single required teleporter id under field 1.
            /// </summary>
            [Message(497)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ActiveTeleporter
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int SceneTeleporterId;
                public bool SceneTeleporterIdSpecified
                {
                    get { return this.SceneTeleporterId != null; }
                }
            }
            /// <summary>
            /// Thirteen optional int fields numbered 1 to 13. None has a nullable backing field, so
            /// every matching Specified property always returns true.
            /// </summary>
            [Message(498)]
            [global::ProtoBuf.ProtoContract]
            public class Msg_Lua
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam1;
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam2;
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam3;
                [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam4;
                [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam5;
                [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam6;
                [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam7;
                [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam8;
                [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam9;
                [global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nParam10;
                /// <summary>
                /// strParam1 through strParam3 are declared as int, not string, and use the same
                /// varint encoding as the nParam fields.
                /// </summary>
                [global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int strParam1;
                [global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int strParam2;
                [global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int strParam3;

                public bool nParam1Specified
                {
                    get { return this.nParam1 != null; }
                }
                public bool nParam2Specified
                {
                    get { return this.nParam2 != null; }
                }
                public bool nParam3Specified
                {
                    get { return this.nParam3 != null; }
                }
                public bool nParam4Specified
                {
                    get { return this.nParam4 != null; }
                }
                public bool nParam5Specified
                {
                    get { return this.nParam5 != null; }
                }
                public bool nParam6Specified
                {
                    get { return this.nParam6 != null; }
                }
                public bool nParam7Specified
                {
                    get { return this.nParam7 != null; }
                }
                public bool nParam8Specified
                {
                    get { return this.nParam8 != null; }
                }
                public bool nParam9Specified
                {
                    get { return this.nParam9 != null; }
                }
                public bool nParam10Specified
                {
                    get { return this.nParam10 != null; }
                }
                public bool strParam1Specified
                {
                    get { return this.strParam1 != null; }
                }
                public bool strParam2Specified
                {
                    get { return this.strParam2 != null; }
                }
                public bool strParam3Specified
                {
                    get { return this.strParam3 != null; }
                }
            }

            /// <summary>
            /// A single required Type under field 1.
            /// </summary>
            [Message(499)]
            [global::ProtoBuf.ProtoContract]
            public class CG_CheckActivityNum
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;
                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
            }

            /// <summary>
            /// A single required guide id under field 1.
            /// </summary>
            [Message(500)]
            [global::ProtoBuf.ProtoContract]
            public class CG_GuideCompleted
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int nGuideId;
                public bool nGuideIdSpecified
                {
                    get { return this.nGuideId != null; }
                }
            }
            /// <summary>
            /// A single optional Type. Its Specified property is still always true because the
            /// field is a plain int.
            /// </summary>
            [Message(501)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ResetCamera
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Type;
                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
            }
            /// <summary>
            /// Carries only the team id. GC_ZhuQueTeamInfo has a different shape.
            /// </summary>
            [Message(502)]
            [global::ProtoBuf.ProtoContract]
            public class CG_ZhuQueTeamInfo
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 TeamId;
                public bool TeamIdSpecified
                {
                    get { return this.TeamId != null; }
                }
            }
            /// <summary>
            /// Pairs a leader guid with a repeated list of member records.
            /// </summary>
            [Message(503)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ZhuQueTeamInfo
            {
                /// <summary>
                /// Required Int64 written as a non-zigzag varint.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int64 LeaderGuid;
                /// <summary>
                /// This list has no Specified property. An empty list writes no entries, and
                /// decoding appends one TeamMemberInfo per field-2 entry.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public List<TeamMemberInfo> TeamMemDataList = new List<TeamMemberInfo>();
                public bool LeaderGuidSpecified
                {
                    get { return this.LeaderGuid != null; }
                }
            }
            /// <summary>
            /// Type and nParam1 are required and nParam2 is optional. CG_RewardType uses the same
            /// numbers 1 to 3 for these names and adds nParam3 under 4.
            /// </summary>
            [Message(504)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ActiveRewardJudge
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Type;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 nParam1;
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 nParam2;
                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
                public bool nParam1Specified
                {
                    get { return this.nParam1 != null; }
                }
                public bool nParam2Specified
                {
                    get { return this.nParam2 != null; }
                }
            }
            [Message(505)]
            [global::ProtoBuf.ProtoContract]
            public partial class CG_RewardType
            {
                /// <summary>
                /// Type and nParam1 are required, so they are written even at 0. nParam2 and
                /// nParam3 are optional ints whose Specified properties are always true.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Type;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 nParam1;
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 nParam2;
                [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 nParam3;
                public bool TypeSpecified
                {
                    get { return this.Type != null; }
                }
                public bool nParam1Specified
                {
                    get { return this.nParam1 != null; }
                }
                public bool nParam2Specified
                {
                    get { return this.nParam2 != null; }
                }
                public bool nParam3Specified
                {
                    get { return this.nParam3 != null; }
                }

            }

            /// <summary>
            /// Declares no members, so it encodes to an empty payload and only its type carries
            /// meaning.
            /// </summary>
            [Message(506)]
            [global::ProtoBuf.ProtoContract]
            public class CG_BloodDecompose_Ask
            {

            }

            /// <summary>
            /// Carries Level and Exp as required varints under fields 1 and 2.
            /// </summary>
            [Message(507)]
            [global::ProtoBuf.ProtoContract]
            public class GC_BloodDecompose_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Level;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Exp;

                public bool LevelSpecified
                {
                    get { return this.Level != null; }
                }

                public bool ExpSpecified
                {
                    get { return this.Exp != null; }
                }
            }

            /// <summary>
            /// A single required Id. GC_BloodMis_Ret uses the identical layout.
            /// </summary>
            [Message(508)]
            [global::ProtoBuf.ProtoContract]
            public class CG_BloodMis_Ask
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Id;

                public bool IdSpecified
                {
                    get { return this.Id != null; }
                }
            }

            /// <summary>
            /// Same single-field layout as CG_BloodMis_Ask: a required Int32 Id under field 1.
            /// </summary>
            [Message(509)]
            [global::ProtoBuf.ProtoContract]
            public class GC_BloodMis_Ret
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Id;

                public bool IdSpecified
                {
                    get { return this.Id != null; }
                }
            }

            /// <summary>
            /// Like CG_BloodDecompose_Ask, declares no fields and encodes to an empty payload.
            /// </summary>
            [Message(510)]
            [global::ProtoBuf.ProtoContract]
            public class CG_ActiveBloodAwaken_Ask
            {

            }

            /// <summary>
            /// PkModelId is required. IsNoTips is an optional bool written as a varint 0 or 1.
            /// </summary>
            [Message(511)]
            [global::ProtoBuf.ProtoContract]
            public class CG_ChangePkModel
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 PkModelId;
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool IsNoTips;

                public bool PkModelIdSpecified
                {
                    get { return this.PkModelId != null; }
                }

                public bool IsNoTipsSpecified
                {
                    get { return this.IsNoTips != null; }
                }
            }

            /// <summary>
            /// Adds Result as field 1, so PkModelId moves to field 2 and IsNoTips to 3. This
            /// numbering differs from CG_ChangePkModel, so the two cannot be decoded as each other.
            /// </summary>
            [Message(512)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ChangePkModel
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 Result;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 PkModelId;
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool IsNoTips;

                public bool ResultSpecified
                {
                    get { return this.Result != null; }
                }

                public bool PkModelIdSpecified
                {
                    get { return this.PkModelId != null; }
                }

                public bool IsNoTipsSpecified
                {
                    get { return this.IsNoTips != null; }
                }
            }

            /// <summary>
            /// A large record with 21 numbered fields. It mixes scalars, nested messages and
            /// repeated lists, and only Equip is marked required.
            /// </summary>
            [Message(513)]
            [global::ProtoBuf.ProtoContract]
            public class ChatShowEquip
            {
                /// <summary>
                /// A required nested message. EquipSpecified is false while it is null. The same is
                /// true of EquipInlayUnit, GhostUnit and ShenShouItem, which are the only
                /// nested-message fields here.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
                public SMDEquipItem Equip;
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int GodEquipLevel;
                [global::ProtoBuf.ProtoMember(3, IsRequired = false)]
                public SMDEquipInlayUnit EquipInlayUnit;
                [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int TattooLevel;
                [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int EquipQHLevel;
                [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int VipLvl;
                /// <summary>
                /// Repeated ints without IsPacked, so each element goes out as its own tagged
                /// varint. The list starts empty, so decoding appends to it.
                /// </summary>
                [global::ProtoBuf.ProtoMember(7)]
                public List<int> XiLianAttrList = new List<int>();
                /// <summary>
                /// Starts empty and gains one SMDSuitData per field-8 entry while decoding.
                /// </summary>
                [global::ProtoBuf.ProtoMember(8)]
                public List<SMDSuitData> EquipSuitDataList = new List<SMDSuitData>();
                [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Component;
                /// <summary>
                /// Int64 written as a non-zigzag varint.
                /// </summary>
                [global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int64 ShouHuLimit;
                [global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int OwnerLevel;
                [global::ProtoBuf.ProtoMember(12, IsRequired = false)]
                public SMDEquipFuLingUnit GhostUnit;
                [global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int LingGongCSId;
                [global::ProtoBuf.ProtoMember(14, IsRequired = false ,DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int LingYuCSId;
                [global::ProtoBuf.ProtoMember(15, IsRequired = false)]
                public SMDShenShouItem ShenShouItem;
                /// <summary>
                /// Another Int64 varint; FindIDSpecified is always true.
                /// </summary>
                [global::ProtoBuf.ProtoMember(16, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int64 FindID;

                /// <summary>
                /// Fields 17 to 21 continue the numbering after FindID. A new field must take a
                /// number not already used anywhere from 1 to 21.
                /// </summary>
                [global::ProtoBuf.ProtoMember(17, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int Id;
                [global::ProtoBuf.ProtoMember(18, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int XingHunLevel;
                /// <summary>
                /// Holds repeated nested entries under field 19; like the other lists here, it has
                /// no Specified property.
                /// </summary>
                [global::ProtoBuf.ProtoMember(19)]
                public List<SMDTeZhiItem> TeZhiItemList = new List<SMDTeZhiItem>();
                [global::ProtoBuf.ProtoMember(20, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int AllTeZhiStrengthLvl;
                /// <summary>
                /// Repeated SMDTeZhiStrengthenData entries under field 21, decoded in arrival order
                /// into the pre-created list.
                /// </summary>
                [global::ProtoBuf.ProtoMember(21)]
                public List<SMDTeZhiStrengthenData> TeZhiStrengthList = new List<SMDTeZhiStrengthenData>();

                /// <summary>
                /// For a nested-message field, this check really depends on the value: it is false
                /// while Equip is null. The int and long checks that follow are always true.
                /// </summary>
                public bool EquipSpecified
                {
                    get { return this.Equip != null; }
                }
                public bool GodEquipLevelSpecified
                {
                    get { return this.GodEquipLevel != null; }
                }
                public bool EquipInlayUnitSpecified
                {
                    get { return this.EquipInlayUnit != null; }
                }
                public bool TattooLevelSpecified
                {
                    get { return this.TattooLevel != null; }
                }
                public bool EquipQHLevelSpecified
                {
                    get { return this.EquipQHLevel != null; }
                }
                public bool VipLvlSpecified
                {
                    get { return this.VipLvl != null; }
                }
                public bool ComponentSpecified
                {
                    get { return this.Component != null; }
                }
                public bool ShouHuLimitSpecified
                {
                    get { return this.ShouHuLimit != null; }
                }
                public bool OwnerLevelSpecified
                {
                    get { return this.OwnerLevel != null; }
                }
                public bool GhostUnitSpecified
                {
                    get { return this.GhostUnit != null; }
                }
                public bool LingGongCSIdSpecified
                {
                    get { return this.LingGongCSId != null; }
                }
                public bool LingYuCSIdSpecified
                {
                    get { return this.LingYuCSId != null; }
                }
                public bool ShenShouItemSpecified
                {
                    get { return this.ShenShouItem != null; }
                }
                public bool FindIDSpecified
                {
                    get { return this.FindID != null; }
                }
                public bool IdSpecified
                {
                    get { return this.Id != null; }
                }
                public bool XingHunLevelSpecified
                {
                    get { return this.XingHunLevel != null; }
                }
                public bool AllTeZhiStrengthLvlSpecified
                {
                    get { return this.AllTeZhiStrengthLvl != null; }
                }
            }

            /// <summary>
            /// Four required values under fields 1 to 4. StartTime gives no DataFormat, and
            /// protobuf-net's default for a long is the same plain varint that TwosComplement
            /// selects.
            /// </summary>
            [Message(514)]
            [global::ProtoBuf.ProtoContract]
            public class DurationSysData
            {
                [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long StartTime;
                /// <summary>
                /// DurationMin and IntervalMin are required ints, written even when they are 0.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int DurationMin;
                [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int IntervalMin;
                /// <summary>
                /// A required string. DicInfoSpecified is false only while it is null.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string DicInfo;

                public bool StartTimeSpecified
                {
                    get { return this.StartTime != null; }
                }
                public bool DurationMinSpecified
                {
                    get { return this.DurationMin != null; }
                }
                public bool IntervalMinSpecified
                {
                    get { return this.IntervalMin != null; }
                }
                public bool DicInfoSpecified
                {
                    get { return this.DicInfo != null; }
                }
            }

            /// <summary>
            /// Declares no fields, so the payload is empty and the class type alone identifies the
            /// message.
            /// </summary>
            [Message(515)]
            [global::ProtoBuf.ProtoContract]
            public class GG_PlayerDisconnect
            {

            }

            /// <summary>
            /// Carries one required string under field 1.
            /// </summary>
            [Message(516)]
            [global::ProtoBuf.ProtoContract]
            public class CG_ReconnectWithSession
            {
                /// <summary>
                /// SessionSpecified reports false while Session is null. An empty string still
                /// counts as specified.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string Session;

                public bool SessionSpecified
                {
                    get { return this.Session != null; }
                }
            }

            /// <summary>
            /// Holds a single required Int32 under field 1.
            /// </summary>
            [Message(517)]
            [global::ProtoBuf.ProtoContract]
            public class GC_ReconnectWithSession_Ret
            {
                /// <summary>
                /// The lower-case field name is paired with a property named resultSpecified.
                /// protobuf-net links the two by name, so renaming one means renaming the other.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 result;

                public bool resultSpecified
                {
                    get { return this.result != null; }
                }
            }
            /// <summary>
            /// Both fields are optional. The Int64 is written as a non-zigzag varint.
            /// </summary>
            [Message(518)]
            [global::ProtoBuf.ProtoContract]
            public class GC_SyncStorySceneData
            {
                /// <summary>
                /// A plain int, so CurStorySceneIdSpecified is always true even when no scene id
                /// was set.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 CurStorySceneId;
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int64 CopyScenedPass;
                public bool CurStorySceneIdSpecified
                {
                    get { return this.CurStorySceneId != null; }
                }
                public bool CopyScenedPassSpecified
                {
                    get { return this.CopyScenedPass != null; }
                }
            }

            /// <summary>
            /// Combines a raw byte block, a repeated id list and three optional scalars.
            /// </summary>
            [Message(519)]
            [global::ProtoBuf.ProtoContract]
            public class GC_SyncFunctionOpen
            {
                /// <summary>
                /// A byte array with the default format is written as one length-delimited field.
                /// Its Specified property is false only while the array is null.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
                public byte[] FunctionOpenData;
                /// <summary>
                /// Repeated ints under field 2, not packed. The list starts empty and decoding
                /// appends to it.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public List<int> FunctionIdList = new List<int>();
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int SpecialFuncId;
                [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int IntParam;
                /// <summary>
                /// Optional bool, written as a varint 0 or 1.
                /// </summary>
                [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public bool IsCloseChangeJob;

                public bool FunctionOpenDataSpecified
                {
                    get { return this.FunctionOpenData != null; }
                }
                public bool SpecialFuncIdSpecified
                {
                    get { return this.SpecialFuncId != null; }
                }
                public bool IntParamSpecified
                {
                    get { return this.IntParam != null; }
                }
                public bool IsCloseChangeJobSpecified
                {
                    get { return this.IsCloseChangeJob != null; }
                }
            }

            /// <summary>
            /// Carries a single required string under field 1.
            /// </summary>
            [Message(520)]
            [global::ProtoBuf.ProtoContract]
            public class CG_UploadJPushRegistrationID
            {
                /// <summary>
                /// RegistrationIDSpecified tracks only whether the string is null, not whether it
                /// is empty.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string RegistrationID;

                public bool RegistrationIDSpecified
                {
                    get { return this.RegistrationID != null; }
                }
            }

            /// <summary>
            /// Holds two required ints. Both are written even when they are 0.
            /// </summary>
            [Message(521)]
            [global::ProtoBuf.ProtoContract]
            public class CG_CreateOrder_Ask
            {
                /// <summary>
                /// ProductId is field 1 and ChannelType is field 2. Both are plain varints, so
                /// negative values cost ten bytes.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 ProductId;
                [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public Int32 ChannelType;

                public bool ProductIdSpecified
                {
                    get { return this.ProductId != null; }
                }
                public bool ChannelTypeSpecified
                {
                    get { return this.ChannelType != null; }
                }
            }

        }
    }
}
