/*
 * Declares the team, team-ship and ZhenFa network messages as protobuf-net contracts, each tagged
 * through MessageAttribute with a UInt16 message number from 391 to 431 and nested as partial
 * classes inside GC_DispatchEventList.GC_SearchFriend_Ret. The classes hold data only.
 * protobuf-net uses the ProtoMember numbers to write and read fields. Before writing a member, it
 * also checks the property named after that member plus Specified. Most of those properties return
 * true, so numbers and flags are sent even at 0 or false. String and object members report false
 * when null and are left out. CG and GC names pair requests and replies by name only, and nothing
 * in these classes links them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Shark;

namespace Shark
{
		public partial class GC_DispatchEventList
		{
			public partial class GC_SearchFriend_Ret
			{
				public partial class CG_RequestJoinTeam_Ask
				{
					/// <summary>
					/// Returns true in every case, so protobuf-net writes this message's TeamId
					/// member even when it is 0, instead of treating a default value as absent.
					/// </summary>
					public bool TeamIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(391))] [ProtoContract]
				public partial class GC_TeamApplicant
				{
					/// <summary>
					/// Starts as an empty list, so it is never null after construction. By default
					/// protobuf-net appends decoded entries to an existing list instead of
					/// replacing it. If an instance is reused for a second decode, it keeps the
					/// entries from the first decode.
					/// </summary>
					[ProtoMember(4 )]
					public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> RequestList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>();
				}
				
				[MessageAttribute((UInt16)(392))] [ProtoContract]
				public partial class CG_RequestJoinTeam_Ret
				{
					/// <summary>
					/// IsRequired = true makes protobuf-net write the field even at its default,
					/// and UserGuidSpecified agrees. For example, a guid of 0 still costs one tag
					/// byte and one varint byte, and a guid of 300 costs a tag plus two bytes, 0xAC
					/// 0x02.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public long UserGuid;
					public bool UserGuidSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// IsRequired = false on its own would allow a false value to be skipped.
					/// Because IsRefuseSpecified returns true, false is still sent as a varint 0.
					/// </summary>
					[ProtoMember(2 , IsRequired = false)]
					public bool IsRefuse;
					public bool IsRefuseSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(393))] [ProtoContract]
				public partial class CG_ClearApplicant
				{
				}
				
				[MessageAttribute((UInt16)(394))] [ProtoContract]
				public partial class CG_InviteJoinTeam_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public long InviteeGuid;
					public bool InviteeGuidSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// The name's Specified check compares against null rather than returning true.
					/// A null InviteeName is therefore left off the wire, while an empty string is
					/// not null and goes out as a zero-length field.
					/// </summary>
					[ProtoMember(2 , IsRequired = true)]
					public string InviteeName;
					public bool InviteeNameSpecified
					{
						get{ return InviteeName != default(string); }
					}
				}
				
				[MessageAttribute((UInt16)(395))] [ProtoContract]
				public partial class GC_TeamInvite
				{
					/// <summary>
					/// UserName follows the same null rule as other strings. Every numeric field
					/// after it is always written, even the ones marked IsRequired = false.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public string UserName;
					public bool UserNameSpecified
					{
						get{ return UserName != default(string); }
					}
					[ProtoMember(2 , IsRequired = true)]
					public long UserGuid;
					public bool UserGuidSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = true)]
					public int TeamId;
					public bool TeamIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(4 , IsRequired = false)]
					public long SenderGuid;
					public bool SenderGuidSpecified
					{
						get{ return true; }
					}
					[ProtoMember(5 , IsRequired = false)]
					public int Level;
					public bool LevelSpecified
					{
						get{ return true; }
					}
					[ProtoMember(6 , IsRequired = false)]
					public int MenPai;
					public bool MenPaiSpecified
					{
						get{ return true; }
					}
					[ProtoMember(7 , IsRequired = false)]
					public int TeamTargetId;
					public bool TeamTargetIdSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// MinLimit and MaxLimit are plain int varints. A value of -1 takes ten bytes,
					/// because protobuf encodes a negative int32 as a sign-extended 64-bit varint.
					/// Nothing here checks that MinLimit is at most MaxLimit.
					/// </summary>
					[ProtoMember(8 , IsRequired = false)]
					public int MinLimit;
					public bool MinLimitSpecified
					{
						get{ return true; }
					}
					[ProtoMember(9 , IsRequired = false)]
					public int MaxLimit;
					public bool MaxLimitSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(396))] [ProtoContract]
				public partial class CG_InviteJoinTeam_Ret
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TeamId;
					public bool TeamIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = true)]
					public long SenderGuid;
					public bool SenderGuidSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// A false InviteResult is still written as 0, because both IsRequired and
					/// InviteResultSpecified force it onto the wire.
					/// </summary>
					[ProtoMember(3 , IsRequired = true)]
					public bool InviteResult;
					public bool InviteResultSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(397))] [ProtoContract]
				public partial class CG_AppointLeader_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public long NewLeaderGuid;
					public bool NewLeaderGuidSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(398))] [ProtoContract]
				public partial class GC_LeaderChange
				{
					/// <summary>
					/// LeaderGuid is always written. MemberList below is a separate repeated field,
					/// and nothing here requires LeaderGuid to appear in it.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public long LeaderGuid;
					public bool LeaderGuidSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// The list is serialized as repeated
					/// 64-bit integers, and an empty list writes nothing, so the receiver gets an
					/// empty list.
					/// </summary>
					[ProtoMember(2 )]
					public System.Collections.Generic.List<System.Int64> MemberList = new System.Collections.Generic.List<System.Int64>();
				}
				
				[MessageAttribute((UInt16)(399))] [ProtoContract]
				public partial class CG_ChangeMemberPosition_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public long UserGuid;
					public bool UserGuidSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// Position is a plain int with no range check in this class. Any value,
					/// negative ones included, is written as given.
					/// </summary>
					[ProtoMember(2 , IsRequired = true)]
					public int Position;
					public bool PositionSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(400))] [ProtoContract]
				public partial class GC_MemberPosChange
				{
					/// <summary>
					/// Same field numbers and types as CG_ChangeMemberPosition_Ask, so the two
					/// carry identical bytes for identical values even though their message numbers
					/// differ.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public long UserGuid;
					public bool UserGuidSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = true)]
					public int Position;
					public bool PositionSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(401))] [ProtoContract]
				public partial class CG_RequestBecomeLeader_Ask
				{
				}
				
				[MessageAttribute((UInt16)(402))] [ProtoContract]
				public partial class GC_UserBecomeLeader
				{
					[ProtoMember(1 , IsRequired = true)]
					public long UserGuid;
					public bool UserGuidSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(403))] [ProtoContract]
				public partial class CG_RequestBecomeLeader_Ret
				{
					[ProtoMember(1 , IsRequired = true)]
					public long UserGuid;
					public bool UserGuidSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = true)]
					public bool Result;
					public bool ResultSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(404))] [ProtoContract]
				public partial class GC_UpdateTeamMemInfo
				{
					/// <summary>
					/// Every scalar field in this message has a Specified property that returns
					/// true, so each update carries all of them, zeros and false flags included.
					/// Field presence alone therefore cannot mark which values actually changed.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public long UserGuid;
					public bool UserGuidSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = false)]
					public int Level;
					public bool LevelSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = false)]
					public int Realm;
					public bool RealmSpecified
					{
						get{ return true; }
					}
					[ProtoMember(4 , IsRequired = false)]
					public int ModelId;
					public bool ModelIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(5 , IsRequired = false)]
					public int WeaponId;
					public bool WeaponIdSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// The field and its element type share the name AvatarColorInfo. The element
					/// type is the nested class in GC_SearchFriend_Ret, and each entry is written
					/// as its own length-prefixed sub-message under tag 6.
					/// </summary>
					[ProtoMember(6 )]
					public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfo = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>();
					/// <summary>
					/// CurHp and MaxHp are 64-bit, while Level and the other ids are 32-bit.
					/// Nothing here keeps CurHp at or below MaxHp.
					/// </summary>
					[ProtoMember(7 , IsRequired = false)]
					public long CurHp;
					public bool CurHpSpecified
					{
						get{ return true; }
					}
					[ProtoMember(8 , IsRequired = false)]
					public long MaxHp;
					public bool MaxHpSpecified
					{
						get{ return true; }
					}
					[ProtoMember(9 , IsRequired = false)]
					public int SceneClassId;
					public bool SceneClassIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(10 , IsRequired = false)]
					public int SceneInstId;
					public bool SceneInstIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(11 , IsRequired = false)]
					public bool OnLine;
					public bool OnLineSpecified
					{
						get{ return true; }
					}
					[ProtoMember(12 , IsRequired = false)]
					public bool InTeamShip;
					public bool InTeamShipSpecified
					{
						get{ return true; }
					}
					[ProtoMember(13 , IsRequired = false)]
					public bool OnJoinSend;
					public bool OnJoinSendSpecified
					{
						get{ return true; }
					}
					[ProtoMember(14 , IsRequired = false)]
					public bool AvatarColorChange;
					public bool AvatarColorChangeSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// Numbering jumps from 14 to 16. Field numbers, not declaration order,
					/// identify fields on the wire, so a peer must use 16 for WingId and 17 for
					/// StarCount.
					/// </summary>
					[ProtoMember(16 , IsRequired = false)]
					public int WingId;
					public bool WingIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(17 , IsRequired = false)]
					public int StarCount;
					public bool StarCountSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(405))] [ProtoContract]
				public partial class CG_ChangeTeamTarget_Ask
				{
					/// <summary>
					/// Tags 1 to 4 match GC_ChangeTeamTarget_Ret field for field. The reply adds
					/// only the tag 5 list.
					/// </summary>
					[ProtoMember(1 , IsRequired = false)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = false)]
					public int MinLimit;
					public bool MinLimitSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = false)]
					public int MaxLimit;
					public bool MaxLimitSpecified
					{
						get{ return true; }
					}
					[ProtoMember(4 , IsRequired = false)]
					public bool AutoMatch;
					public bool AutoMatchSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(406))] [ProtoContract]
				public partial class GC_ChangeTeamTarget_Ret
				{
					[ProtoMember(1 , IsRequired = false)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = false)]
					public int MinLimit;
					public bool MinLimitSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = false)]
					public int MaxLimit;
					public bool MaxLimitSpecified
					{
						get{ return true; }
					}
					[ProtoMember(4 , IsRequired = false)]
					public bool AutoMatch;
					public bool AutoMatchSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// The name ClearApplicent is kept as written. It is a repeated 64-bit field
					/// and starts empty, so a reply with no entries writes nothing for tag 5.
					/// </summary>
					[ProtoMember(5 )]
					public System.Collections.Generic.List<System.Int64> ClearApplicent = new System.Collections.Generic.List<System.Int64>();
				}
				
				[MessageAttribute((UInt16)(407))] [ProtoContract]
				public partial class CG_RequestTeamPlatformData_Ask
				{
					/// <summary>
					/// TargetId is required here and always written. The same value 0 goes out as a
					/// tag plus one zero byte.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(408))] [ProtoContract]
				public partial class TeamInfo
				{
					/// <summary>
					/// TeamInfo has its own message number, 408. It also serves as the element type
					/// of GC_RequestTeamPlatformData_Ret.TeamData, where each team is nested as a
					/// length-prefixed sub-message.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public int TeamId;
					public bool TeamIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = true)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// LeaderName is marked IsRequired = true, but its Specified property still
					/// returns false for null, so a null leader name is omitted rather than sent
					/// empty.
					/// </summary>
					[ProtoMember(3 , IsRequired = true)]
					public string LeaderName;
					public bool LeaderNameSpecified
					{
						get{ return LeaderName != default(string); }
					}
					[ProtoMember(4 , IsRequired = true)]
					public int LeaderVip;
					public bool LeaderVipSpecified
					{
						get{ return true; }
					}
					[ProtoMember(5 , IsRequired = true)]
					public int LeaderRealm;
					public bool LeaderRealmSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// MemPaiList and LevelList are separate repeated int fields. Nothing in this
					/// class keeps them the same length or pairs their entries by index.
					/// </summary>
					[ProtoMember(6 )]
					public System.Collections.Generic.List<System.Int32> MemPaiList = new System.Collections.Generic.List<System.Int32>();
					[ProtoMember(7 )]
					public System.Collections.Generic.List<System.Int32> LevelList = new System.Collections.Generic.List<System.Int32>();
					[ProtoMember(8 , IsRequired = true)]
					public int MinLimit;
					public bool MinLimitSpecified
					{
						get{ return true; }
					}
					[ProtoMember(9 , IsRequired = true)]
					public int MaxLimit;
					public bool MaxLimitSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(409))] [ProtoContract]
				public partial class GC_RequestTeamPlatformData_Ret
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// TeamData starts empty. A reply with no matching teams carries only TargetId,
					/// and the receiver decodes an empty list.
					/// </summary>
					[ProtoMember(2 )]
					public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo> TeamData = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo>();
				}
				
				[MessageAttribute((UInt16)(410))] [ProtoContract]
				public partial class CG_RequestTeamCountInfo_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(411))] [ProtoContract]
				public partial class GC_RequestTeamCountInfo_Ret
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// LeaderCount and UserCount are independent ints. This message enforces no
					/// relation between them.
					/// </summary>
					[ProtoMember(2 , IsRequired = true)]
					public int LeaderCount;
					public bool LeaderCountSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = true)]
					public int UserCount;
					public bool UserCountSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(412))] [ProtoContract]
				public partial class CG_UserAutoMatch
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(413))] [ProtoContract]
				public partial class GC_UserAutoMatch_Ret
				{
					/// <summary>
					/// TargetId uses field number 2 here, while CG_UserAutoMatch uses 1. Reading
					/// one message's bytes with the other class would not populate TargetId.
					/// </summary>
					[ProtoMember(2 , IsRequired = false)]
					public int TargetId;
					public bool TargetIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(414))] [ProtoContract]
				public partial class GC_TeamResult
				{
					/// <summary>
					/// Result is always written. ParamBool and ParamLong are also always written,
					/// even at false and 0, but ParamString is left out when it is null.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public int Result;
					public bool ResultSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = false)]
					public bool ParamBool;
					public bool ParamBoolSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = false)]
					public long ParamLong;
					public bool ParamLongSpecified
					{
						get{ return true; }
					}
					[ProtoMember(4 , IsRequired = false)]
					public string ParamString;
					public bool ParamStringSpecified
					{
						get{ return ParamString != default(string); }
					}
				}
				
				[MessageAttribute((UInt16)(415))] [ProtoContract]
				public partial class GC_GetTeamShip
				{
					/// <summary>
					/// TeamShipData is an object reference, so its Specified check returns false
					/// when it is null and the whole sub-message is skipped despite IsRequired =
					/// true.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeamShipUnit TeamShipData;
					public bool TeamShipDataSpecified
					{
						get{ return TeamShipData != null; }
					}
				}
				
				[MessageAttribute((UInt16)(416))] [ProtoContract]
				public partial class CG_SelectTeamShip_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TeamShipId;
					public bool TeamShipIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(417))] [ProtoContract]
				public partial class GC_SelectTeamShip_Ret
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TeamShipId;
					public bool TeamShipIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(418))] [ProtoContract]
				public partial class CG_RequestTeamShip_Ask
				{
					/// <summary>
					/// IsBoard is required and IsAutoAccept is optional, but both Specified
					/// properties return true, so both flags are always sent.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public bool IsBoard;
					public bool IsBoardSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = false)]
					public bool IsAutoAccept;
					public bool IsAutoAcceptSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(419))] [ProtoContract]
				public partial class GC_AskBoardTeamShip
				{
					[ProtoMember(1 , IsRequired = true)]
					public int TeamShipId;
					public bool TeamShipIdSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// LeaderObjId is a 32-bit int, unlike the 64-bit guid fields elsewhere in this
					/// file.
					/// </summary>
					[ProtoMember(2 , IsRequired = true)]
					public int LeaderObjId;
					public bool LeaderObjIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = false)]
					public bool IsAutoAccept;
					public bool IsAutoAcceptSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(420))] [ProtoContract]
				public partial class CG_BoardTeamShip_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public bool Result;
					public bool ResultSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(421))] [ProtoContract]
				public partial class GC_BoardTeamShip_Ret
				{
					/// <summary>
					/// All three fields are marked optional, yet each Specified property returns
					/// true. A reply therefore always carries TeamShipId, InTeamShip and
					/// LeaderSend, even at 0 or false.
					/// </summary>
					[ProtoMember(1 , IsRequired = false)]
					public int TeamShipId;
					public bool TeamShipIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = false)]
					public bool InTeamShip;
					public bool InTeamShipSpecified
					{
						get{ return true; }
					}
					[ProtoMember(3 , IsRequired = false)]
					public bool LeaderSend;
					public bool LeaderSendSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(422))] [ProtoContract]
				public partial class CG_RequestGetOffTeamShip
				{
				}
				
				[MessageAttribute((UInt16)(423))] [ProtoContract]
				public partial class GC_GetOffTeamShip
				{
				}
				
				[MessageAttribute((UInt16)(424))] [ProtoContract]
				public partial class GC_GetOffTeamShipFly
				{
					[ProtoMember(1 , IsRequired = true)]
					public int ObjId;
					public bool ObjIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = true)]
					public bool Flying;
					public bool FlyingSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// protobuf-net writes a float as a fixed 32-bit value, so each coordinate
					/// costs four bytes plus its tag whatever the number is.
					/// </summary>
					[ProtoMember(3 , IsRequired = true)]
					public float PosX;
					public bool PosXSpecified
					{
						get{ return true; }
					}
					[ProtoMember(4 , IsRequired = true)]
					public float PosY;
					public bool PosYSpecified
					{
						get{ return true; }
					}
					[ProtoMember(5 , IsRequired = true)]
					public float PosZ;
					public bool PosZSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(425))] [ProtoContract]
				public partial class GC_TeamShipFly
				{
					[ProtoMember(1 , IsRequired = true)]
					public int ObjId;
					public bool ObjIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = true)]
					public bool Flying;
					public bool FlyingSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(426))] [ProtoContract]
				public partial class CG_TeamFollow_Ask
				{
				}
				
				[MessageAttribute((UInt16)(427))] [ProtoContract]
				public partial class GC_TeamFollow_Ret
				{
					[ProtoMember(1 , IsRequired = true)]
					public int LeaderObjId;
					public bool LeaderObjIdSpecified
					{
						get{ return true; }
					}
					[ProtoMember(2 , IsRequired = true)]
					public bool IsFlying;
					public bool IsFlyingSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// The positions are marked optional, but PosXSpecified, PosYSpecified and
					/// PosZSpecified all return true. A reply sent while not flying still carries
					/// three coordinates, possibly 0.
					/// </summary>
					[ProtoMember(3 , IsRequired = false)]
					public float PosX;
					public bool PosXSpecified
					{
						get{ return true; }
					}
					[ProtoMember(4 , IsRequired = false)]
					public float PosY;
					public bool PosYSpecified
					{
						get{ return true; }
					}
					[ProtoMember(5 , IsRequired = false)]
					public float PosZ;
					public bool PosZSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(428))] [ProtoContract]
				public partial class CG_LearnNewZhenFa_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public int ZhenFaId;
					/// <summary>
					/// ZhenFaId is the only field, and it is always written, so an id of 0 still
					/// goes on the wire.
					/// </summary>
					public bool ZhenFaIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(429))] [ProtoContract]
				public partial class GC_LearnNewZhenFa_Ret
				{
					[ProtoMember(1 , IsRequired = true)]
					public int ZhenFaId;
					public bool ZhenFaIdSpecified
					{
						get{ return true; }
					}
				}
				
				[MessageAttribute((UInt16)(430))] [ProtoContract]
				public partial class CG_ImproveZhenFa_Ask
				{
					[ProtoMember(1 , IsRequired = true)]
					public int ZhenFaId;
					public bool ZhenFaIdSpecified
					{
						get{ return true; }
					}
					/// <summary>
					/// ItemGuid and ItemCount are separate repeated fields. Nothing in this class
					/// checks that they have equal length or match by index, and both start empty.
					/// </summary>
					[ProtoMember(2 )]
					public System.Collections.Generic.List<System.Int64> ItemGuid = new System.Collections.Generic.List<System.Int64>();
					[ProtoMember(3 )]
					public System.Collections.Generic.List<System.Int32> ItemCount = new System.Collections.Generic.List<System.Int32>();
				}
				
				[MessageAttribute((UInt16)(431))] [ProtoContract]
				public partial class GC_ImproveZhenFa_Ret
				{
					/// <summary>
					/// ZhenFaData is skipped when it is null, because its Specified check tests for
					/// null. When set, it is nested as a length-prefixed SMDZhenFa sub-message.
					/// </summary>
					[ProtoMember(1 , IsRequired = true)]
					public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhenFa ZhenFaData;
					public bool ZhenFaDataSpecified
					{
						get{ return ZhenFaData != null; }
					}
				}
			}
		}
}
