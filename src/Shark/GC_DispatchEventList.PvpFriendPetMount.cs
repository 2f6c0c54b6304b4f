/*
 * Defines the wire contracts for paired request and reply messages. They cover PVP enrolment,
 * matching, ranking and rewards, chat, life skills, friend lists, pet experience and mounts, story
 * events, currency exchange and friend search. Each contract is a nested protobuf-net class inside
 * the partial GC_DispatchEventList and carries a Message number. The classes hold no logic:
 * protobuf-net uses the ProtoMember tags to read and write the public fields, and checks each
 * companion XSpecified property to decide whether that member is written. Value-type members have
 * Specified getters that return true, so they are always sent, while reference members are sent
 * only when non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
    //protobuf-net
    
    public partial class GC_DispatchEventList
    {
        [Message(310)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_PvpEnroll
		{
			
			/// <summary>
			/// ProtoMember is the same attribute as the ProtoMemberAttribute used below, because C#
			/// lets the Attribute suffix be dropped. Only tag 1 goes on the wire, so the peer must
			/// use that number, whatever it calls the field.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpMatchData PvpMatchData;
  			/// <summary>
  			/// protobuf-net treats a bool property named after a member plus Specified as the
  			/// switch for writing that member. A null PvpMatchData is therefore skipped even though
  			/// IsRequired is set, and only a non-null object is encoded.
  			/// </summary>
  			public bool PvpMatchDataSpecified{get { return PvpMatchData != null; }  }
			
		}

		[Message(311)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PvpEnroll_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;
			/// <summary>
			/// Reading Result into temp does not change the outcome, because the getter returns
			/// true. Result is therefore written even when it is 0, whereas a plain optional int at
			/// 0 would be dropped by protobuf-net.
			/// </summary>
			public bool ResultSpecified{get { var temp = Result; return true; }  }
			
			/// <summary>
			/// This repeated member has no Specified switch. An empty list writes no tag-2 entries,
			/// and on decode protobuf-net appends into this pre-built list, so a reader with no
			/// reasons gets an empty list rather than null.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2)]
			public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpFailureReason> Reasons = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpFailureReason>();
			
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int PvpType;
			public bool PvpTypeSpecified{get { var temp = PvpType; return true; }  }
			
		}

		[Message(312)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_PvpMatch 
		{
			
			/// <summary>
			/// The match request carries the same match-data type as the enrol request, plus a
			/// PvpType at tag 2. Both fields are matched to the peer by tag number, not by name.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpMatchData PvpMatchData;
  			public bool PvpMatchDataSpecified{get { return PvpMatchData != null; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int PvpType;
			public bool PvpTypeSpecified{get { var temp = PvpType; return true; }  }
			
		}

		[Message(313)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PvpMatch_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;
			public bool ResultSpecified{get { var temp = Result; return true; }  }
			
			/// <summary>
			/// A null SelfPvpMatchData is left off the wire through SelfPvpMatchDataSpecified. A
			/// receiver may then decode this field as null despite IsRequired.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpMatchData SelfPvpMatchData;
  			public bool SelfPvpMatchDataSpecified{get { return SelfPvpMatchData != null; }  }
			
			/// <summary>
			/// The self model ids and names are two separate repeated fields. Nothing in the
			/// contract keeps SelfModelId and SelfName the same length, so code that pairs them by
			/// index must check both counts.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3)]
			public System.Collections.Generic.List<int> SelfModelId = new System.Collections.Generic.List<int>();
			
			[global::ProtoBuf.ProtoMemberAttribute(4)]
			public System.Collections.Generic.List<string> SelfName = new System.Collections.Generic.List<string>();
			
			/// <summary>
			/// The opponent block has the same layout as the self block at tags 5 to 7. A null
			/// opponent object is omitted in the same way.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpMatchData OpponentPvpMatchData;
  			public bool OpponentPvpMatchDataSpecified{get { return OpponentPvpMatchData != null; }  }
			
			/// <summary>
			/// The same caution applies here: OpponentModelId and OpponentName can arrive with
			/// different counts.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(6)]
			public System.Collections.Generic.List<int> OpponentModelId = new System.Collections.Generic.List<int>();
			
			[global::ProtoBuf.ProtoMemberAttribute(7)]
			public System.Collections.Generic.List<string> OpponentName = new System.Collections.Generic.List<string>();
			
		}

		[Message(314)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_PvpMatchCancel 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpMatchData PvpMatchData;
  			public bool PvpMatchDataSpecified{get { return PvpMatchData != null; }  }
			
		}

		[Message(315)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PvpMatchCancel_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;
			public bool ResultSpecified{get { var temp = Result; return true; }  }
			
		}

		[Message(316)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_Sync_PvpMatchState 
		{
			
			/// <summary>
			/// This message has only an always-written Result. A receiver will therefore find tag 1
			/// present even when the value is 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;
			public bool ResultSpecified{get { var temp = Result; return true; }  }

		}

		[Message(317)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_GetPvpRankData 
		{
			
			/// <summary>
			/// PlayerId is a 64-bit varint. Because PlayerIdSpecified returns true, a PlayerId of 0
			/// is still encoded as an explicit field.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long PlayerId;
			public bool PlayerIdSpecified{get { var temp = PlayerId; return true; }  }
			
		}

		[Message(318)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_GetPvpRankData_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Result;
			public bool ResultSpecified{get { var temp = Result; return true; }  }
			
			/// <summary>
			/// PvpRankData is the single nested object in this reply. When it is null, it is left
			/// out of the message.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpRankData PvpRankData;
  			public bool PvpRankDataSpecified{get { return PvpRankData != null; }  }
			
			/// <summary>
			/// The top-player and winning-streak lists are independent repeated fields. Either may
			/// arrive empty, and readers then see an empty list rather than null.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3)]
			public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer> PvpTopPlayers = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer>();
			
			[global::ProtoBuf.ProtoMemberAttribute(4)]
			public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak> PvpWinningStreak = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpWinningStreak>();
			
			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
			public int Time;
			public bool TimeSpecified{get { var temp = Time; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
			public int PvpType;
			public bool PvpTypeSpecified{get { var temp = PvpType; return true; }  }
			
			/// <summary>
			/// A bool is encoded as a varint 0 or 1. With IsPvpMatchSpecified returning true, false
			/// is sent explicitly rather than omitted.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
			public bool IsPvpMatch;
			public bool IsPvpMatchSpecified{get { var temp = IsPvpMatch; return true; }  }
			
			/// <summary>
			/// FirstWinGift and FiveBattleGift are plain ints that are always written. This file
			/// does not define the meaning of their values.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
			public int FirstWinGift;
			public bool FirstWinGiftSpecified{get { var temp = FirstWinGift; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
			public int FiveBattleGift;
			public bool FiveBattleGiftSpecified{get { var temp = FiveBattleGift; return true; }  }
			
		}

		[Message(319)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PvpBattleResult 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public bool Win;
			public bool WinSpecified{get { var temp = Win; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int WinningStreak;
			public bool WinningStreakSpecified{get { var temp = WinningStreak; return true; }  }
			
			/// <summary>
			/// Exp and ExtraExp are longs, while Score and ExtraScore below are ints. Widening or
			/// narrowing any of them changes the varint range the peer must accept.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public long Exp;
			public bool ExpSpecified{get { var temp = Exp; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public long ExtraExp;
			public bool ExtraExpSpecified{get { var temp = ExtraExp; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
			public int Score;
			public bool ScoreSpecified{get { var temp = Score; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
			public int ExtraScore;
			public bool ExtraScoreSpecified{get { var temp = ExtraScore; return true; }  }
			
			/// <summary>
			/// RewardItemId and RewardItemCount are separate repeated ints. The contract does not
			/// force equal lengths, so code reading item i from both lists must bound i by the
			/// shorter count.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(7)]
			public System.Collections.Generic.List<int> RewardItemId = new System.Collections.Generic.List<int>();
			
			[global::ProtoBuf.ProtoMemberAttribute(8)]
			public System.Collections.Generic.List<int> RewardItemCount = new System.Collections.Generic.List<int>();
			
		}

		[Message(320)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_GetPvpReward 
		{
			
			/// <summary>
			/// ClickRewardType is the only field in the reward request and is sent even when it is
			/// 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int ClickRewardType;
			public bool ClickRewardTypeSpecified{get { var temp = ClickRewardType; return true; }  }
			
		}

		[Message(321)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_GetPvpReward 
		{
			
			/// <summary>
			/// The reward reply reuses the always-written int pattern for its three fields, so all
			/// three are present on every message.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int FirstWinReward;
			public bool FirstWinRewardSpecified{get { var temp = FirstWinReward; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int FiveBattleReward;
			public bool FiveBattleRewardSpecified{get { var temp = FiveBattleReward; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int Result;
			public bool ResultSpecified{get { var temp = Result; return true; }  }
			
		}

		[Message(322)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PvpChatMessage 
		{
			
			/// <summary>
			/// protobuf-net pairs a Specified property with its member by exact name.
			/// channelIdSpecified must keep the lower-case spelling of channelId, or it stops
			/// acting as the switch.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int channelId;
			public bool channelIdSpecified{get { var temp = channelId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public string msg;
  			/// <summary>
  			/// A null msg is not written and decodes as null. An empty string is non-null, so it is
  			/// written as a zero-length value.
  			/// </summary>
  			public bool msgSpecified{get { return msg != null; }  }
			
		}

		[Message(323)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_LifeSkillLearn_Ask 
		{
			
			/// <summary>
			/// The learn and make requests share the same two-field layout at tags 1 and 2. Both
			/// fields are written even at 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int skillType;
			public bool skillTypeSpecified{get { var temp = skillType; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int skillId;
			public bool skillIdSpecified{get { var temp = skillId; return true; }  }
			
		}

		[Message(324)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_LifeSkillLearn_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int skillType;
			public bool skillTypeSpecified{get { var temp = skillType; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int skillId;
			public bool skillIdSpecified{get { var temp = skillId; return true; }  }
			
			/// <summary>
			/// curGuildContribute is the third always-written int in the learn reply. Like the
			/// others, it is sent even when it is 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int curGuildContribute;
			public bool curGuildContributeSpecified{get { var temp = curGuildContribute; return true; }  }
			
		}

		[Message(325)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_LifeSkillMake_Ask 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int skillType;
			public bool skillTypeSpecified{get { var temp = skillType; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int skillId;
			public bool skillIdSpecified{get { var temp = skillId; return true; }  }
			
		}

		[Message(326)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_LifeSkillMake_Ret 
		{
			
			/// <summary>
			/// The make reply carries only vitality, which is sent even when it is 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int vitality;
			public bool vitalitySpecified{get { var temp = vitality; return true; }  }
			
		}

		[Message(327)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_AddFriend 
		{
			
			/// <summary>
			/// Guid is a long here, matching the long Guid in the delete and sync messages below.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long Guid;
			public bool GuidSpecified{get { var temp = Guid; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int FriendType;
			public bool FriendTypeSpecified{get { var temp = FriendType; return true; }  }
			
			/// <summary>
			/// IsRequired = false alone would let protobuf-net skip a Level of 0. LevelSpecified
			/// returns true, so Level is written anyway, and VipLvl below behaves the same way.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
			public int Level;
			public bool LevelSpecified{get { var temp = Level; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
			public int VipLvl;
			public bool VipLvlSpecified{get { var temp = VipLvl; return true; }  }
			
			/// <summary>
			/// These optional strings are skipped only when null. A request with no chat text sends
			/// no tag 6, while an empty ChatContent is still written.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
			public string PlayerName;
  			public bool PlayerNameSpecified{get { return PlayerName != null; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false)]
			public string ChatContent;
  			public bool ChatContentSpecified{get { return ChatContent != null; }  }
			
		}

		[Message(328)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_AddFriend 
		{
			
			/// <summary>
			/// FriendUnitSpecified drops a null FriendUnit. A sender that leaves it unset produces
			/// an empty message body.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit FriendUnit;
  			public bool FriendUnitSpecified { get {return FriendUnit != null; }  } 
			
		}

		[Message(329)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_DelFriend 
		{
			
			/// <summary>
			/// The delete request identifies the friend by a long Guid and an int FriendType.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long Guid;
			public bool GuidSpecified{get { var temp = Guid; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int FriendType;
			public bool FriendTypeSpecified{get { var temp = FriendType; return true; }  }
			
		}

		[Message(330)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_DelFriend 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public long Guid;
			public bool GuidSpecified{get { var temp = Guid; return true; }  }
			
			/// <summary>
			/// In the delete reply, tag 2 is named Type where CG_DelFriend says FriendType. Only
			/// the tag number matters for encoding.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Type;
			public bool TypeSpecified{get { var temp = Type; return true; }  }
			
			/// <summary>
			/// Name is optional in the reply and is omitted when null.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
			public string Name;
  			public bool NameSpecified{get { return Name != null; }  }
			
		}

		[Message(331)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_SyncFriends
		{
		}

		[Message(332)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_SyncFriends 
		{
			
			/// <summary>
			/// Friends is a single SMDFriend object rather than a list. It is left out when null.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriend Friends;
  			public bool FriendsSpecified{get {return Friends != null; }  }
			
			/// <summary>
			/// Guid is always written, so a 0 value is still sent.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public long Guid;
			public bool GuidSpecified{get { var temp = Guid; return true; }  }
			
		}

		[Message(333)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_UpdateFriendUnit 
		{
			
			/// <summary>
			/// This message has the same one-field layout as GC_AddFriend. A null FriendUnit is
			/// omitted.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit FriendUnit;
  			public bool FriendUnitSpecified { get {return FriendUnit != null; }  } 
			
		}

		[Message(334)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_UpdateFriendList 
		{
			
			/// <summary>
			/// Although the member is named in the singular, it is a list of many long ids. An
			/// empty list sends no tag-1 entries, and on decode the ids are appended to this
			/// instance.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1)]
			public System.Collections.Generic.List<long> Guid = new System.Collections.Generic.List<long>();
			
			/// <summary>
			/// typeSpecified must keep the lower-case spelling of type so protobuf-net pairs them.
			/// Because it returns true, type is sent even when it is 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int type;
			public bool typeSpecified{get { var temp = type; return true; }  }
			
		}

		[Message(335)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_UpdateFriendList 
		{
			
			/// <summary>
			/// The reply mirrors the request, with a list of friend units at tag 1 and the same
			/// type field at tag 2.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1)]
			public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit> FriendUnits = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit>();
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int type;
			public bool typeSpecified{get { var temp = type; return true; }  }
			
		}

		[Message(336)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_PetAddExp_Ask 
		{
			
			/// <summary>
			/// Both flags are optional in the attribute, but their Specified getters return true.
			/// As a result, false is sent explicitly for each flag.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false)]
			public bool IsAutoAddExp;
			public bool IsAutoAddExpSpecified{get { var temp = IsAutoAddExp; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
			public bool IsUseMoney;
			public bool IsUseMoneySpecified{get { var temp = IsUseMoney; return true; }  }
			
		}

		[Message(337)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PetAddExp_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int CurExp;
			public bool CurExpSpecified{get { var temp = CurExp; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Level;
			public bool LevelSpecified{get { var temp = Level; return true; }  }
			
			/// <summary>
			/// CriticalCount is a repeated int that can be empty. Readers get an empty list rather
			/// than null when none are sent.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3)]
			public System.Collections.Generic.List<int> CriticalCount = new System.Collections.Generic.List<int>();
			
			/// <summary>
			/// MoneyCost and IsQuick are marked optional yet are always written through their
			/// Specified getters, so 0 and false appear on the wire.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
			public int MoneyCost;
			public bool MoneyCostSpecified{get { var temp = MoneyCost; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
			public bool IsQuick;
			public bool IsQuickSpecified{get { var temp = IsQuick; return true; }  }
			
		}

		[Message(338)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_PetSetSelMountIdx_Ask 
		{
			
			/// <summary>
			/// The set-index request and reply carry a single int Index at tag 1.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Index;
			public bool IndexSpecified{get { var temp = Index; return true; }  }
			
		}

		[Message(339)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PetSetSelMountIdx_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Index;
			public bool IndexSpecified{get { var temp = Index; return true; }  }
			
		}

		[Message(340)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PetGetMount 
		{
			
			/// <summary>
			/// Id is the only field and is written even when it is 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Id;
			public bool IdSpecified{get { var temp = Id; return true; }  }
			
		}

		[Message(341)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_PetRideMount_Ask 
		{
			
			/// <summary>
			/// Index is declared at tag 2 and this message has no tag 1. The peer must decode it
			/// from tag 2, or Index will read back as 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Index;
			public bool IndexSpecified{get { var temp = Index; return true; }  }
			
		}

		[Message(342)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PetRideMount_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int ObjId;
			public bool ObjIdSpecified{get { var temp = ObjId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int CharMountId;
			public bool CharMountIdSpecified{get { var temp = CharMountId; return true; }  }
			
			/// <summary>
			/// A float is encoded as a fixed 32-bit value. MoveSpeedSpecified returns true, so 0.0
			/// is still written despite IsRequired = false.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
			public float MoveSpeed;
			public bool MoveSpeedSpecified{get { var temp = MoveSpeed; return true; }  }
			
		}

		[Message(343)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_PetGetOffMount_Ask 
		{
			
			/// <summary>
			/// The get-off request and reply each identify the object by an int ObjId at tag 1.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int ObjId;
			public bool ObjIdSpecified{get { var temp = ObjId; return true; }  }
			
		}

		[Message(344)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_PetGetOffMount_Ret 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int ObjId;
			public bool ObjIdSpecified{get { var temp = ObjId; return true; }  }
			
		}

		[Message(345)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_LearnPetMountSkill_Ask 
		{
			
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int SkillId;
			public bool SkillIdSpecified{get { var temp = SkillId; return true; }  }
			
		}

		[Message(346)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_LearnPetMountSkill_Ret 
		{
			
			/// <summary>
			/// The learn reply returns SkillId and Level, and both are always written.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int SkillId;
			public bool SkillIdSpecified{get { var temp = SkillId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int Level;
			public bool LevelSpecified{get { var temp = Level; return true; }  }
			
		}

		[Message(347)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_GetNewPetMoutSkill 
		{
			
			/// <summary>
			/// SkillList is a repeated int. An empty list produces a message with no fields.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1)]
			public System.Collections.Generic.List<int> SkillList = new System.Collections.Generic.List<int>();
			
		}

		[Message(348)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_UnlockPetMount 
		{
			
			/// <summary>
			/// The unlock request carries one always-written Id.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int Id;
			public bool IdSpecified{get { var temp = Id; return true; }  }
			
		}

		[Message(349)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_OpenPetSystem
		{
		}

		[Message(350)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_StoryEvent 
		{
			
			/// <summary>
			/// All nine fields are optional in their attributes, but every Specified getter returns
			/// true. Every GC_StoryEvent therefore carries all nine fields, with the unset ones as
			/// 0.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false)]
			public int StoryAnimationId;
			public bool StoryAnimationIdSpecified{get { var temp = StoryAnimationId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
			public int ObjId;
			public bool ObjIdSpecified{get { var temp = ObjId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
			public int NpcPaoPaoId;
			public bool NpcPaoPaoIdSpecified{get { var temp = NpcPaoPaoId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false)]
			public int NpcAnimationId;
			public bool NpcAnimationIdSpecified{get { var temp = NpcAnimationId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false)]
			public int ClientStoryId;
			public bool ClientStoryIdSpecified{get { var temp = ClientStoryId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false)]
			public int EffectId;
			public bool EffectIdSpecified{get { var temp = EffectId; return true; }  }
			
			/// <summary>
			/// Only X and Z positions are carried, as floats at tags 7 and 8. No third axis is part
			/// of this contract.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false)]
			public float EffectPosX;
			public bool EffectPosXSpecified{get { var temp = EffectPosX; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false)]
			public float EffectPosZ;
			public bool EffectPosZSpecified{get { var temp = EffectPosZ; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false)]
			public int ObjRoleBaseId;
			public bool ObjRoleBaseIdSpecified{get { var temp = ObjRoleBaseId; return true; }  }
			
		}

		[Message(351)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_MoneyChange_Ask 
		{
			
			/// <summary>
			/// The exchange request names two money types and an amount. All three ints are always
			/// sent.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public int StartMoneyType;
			public bool StartMoneyTypeSpecified{get { var temp = StartMoneyType; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public int EndMoneyType;
			public bool EndMoneyTypeSpecified{get { var temp = EndMoneyType; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
			public int MoneyNum;
			public bool MoneyNumSpecified{get { var temp = MoneyNum; return true; }  }
			
		}

		[Message(352)]
		[global::ProtoBuf.ProtoContract()]
		public partial class GC_MoneyChange_Ret 
		{
			
			/// <summary>
			/// Succ is written even when it is false, so the reply always has tag 1.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public bool Succ;
			public bool SuccSpecified{get { var temp = Succ; return true; }  }
			
		}

		[Message(353)]
		[global::ProtoBuf.ProtoContract()]
		public partial class CG_StoryEventEnd 
		{
			
			/// <summary>
			/// ClientStoryId uses tag 2 here but tag 5 in GC_StoryEvent. Each contract numbers its
			/// own fields, so values must be copied by name, not by tag.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false)]
			public int StoryAnimationId;
			public bool StoryAnimationIdSpecified{get { var temp = StoryAnimationId; return true; }  }
			
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
			public int ClientStoryId;
			public bool ClientStoryIdSpecified{get { var temp = ClientStoryId; return true; }  }
			
		}

        [Message(354)]
        [global::ProtoBuf.ProtoContract()]
        public partial class CG_SearchFriend_Ask
        {

            /// <summary>
            /// Unlike the other contracts, this class has no Specified properties, so protobuf-net
            /// uses its defaults. SearchType is required and is therefore written even when it is
            /// 0.
            /// </summary>
            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
            public int SearchType;

            /// <summary>
            /// Guid is optional with no switch, so protobuf-net omits it when it is 0. The receiver
            /// still decodes 0, which is the default.
            /// </summary>
            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false)]
            public long Guid;

            /// <summary>
            /// A null Name is left off the wire and decodes as null. Any non-null string, including
            /// an empty one, is written.
            /// </summary>
            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false)]
            public string Name;

        }
    }
}
