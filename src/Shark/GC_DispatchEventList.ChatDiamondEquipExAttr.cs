/*
 * Declares protobuf-net message contracts nested in the partial class GC_DispatchEventList for
 * several features: spirit-stone compounding and inlay, chat text, links and voice, system
 * broadcasts, god-jade strengthening, copy-scene entry checks, equipment attribute rerolling and
 * hand crafting. Each class carries a Message attribute with the number shown in its region, and
 * holds only public fields with ProtoMember tags. Nearly every field has a read-only XxxSpecified
 * getter, which protobuf-net's member-Specified convention reads when deciding whether to write
 * that member. UrlData is embedded as a repeated element in the chat send, shout, receive and
 * broadcast messages. A voice clip's SoundDataGuid links GC_ChatGetMsg, CG_RequestSoundData and
 * GC_SendSoundData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
	public partial class GC_DispatchEventList
	{
		#region  185<灵力集贸>
		/// <summary>
		/// 灵力集贸
		/// </summary>
		[Message((ushort)185)]	[ProtoContract]
		public class GC_DiamondNormalCompound_Ret
		{
			/// <summary>
			/// 1-成功 2-水晶不足 
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int result;
			 /// <summary>
			 /// The getter compares an int with null, and an int is never null, so it returns true
			 /// in every case, including when result is 0. The same holds for every Specified
			 /// getter below whose field is a value type: none of them can show whether that field
			 /// actually arrived on the wire.
			 /// </summary>
			 public bool resultSpecified
			{
				get
				{
					{ return result != null; }
				}
			}
			/// <summary>
			/// 灵力石id
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int targetDiamondId;
			 /// <summary>
			 /// targetDiamondId and targetDiamondAmount are tags 2 and 3. Read them together with
			 /// result, whose comment gives 1 for success and 2 for not enough crystal.
			 /// </summary>
			 public bool targetDiamondIdSpecified
			{
				get
				{
					{ return targetDiamondId != null; }
				}
			}
			/// <summary>
			/// 合成灵力石数量
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int targetDiamondAmount;
			 public bool targetDiamondAmountSpecified
			{
				get
				{
					{ return targetDiamondAmount != null; }
				}
			}
		}
		#endregion
		#region  186<客户端点击了url>
		/// <summary>
		/// 客户端点击了url
		/// </summary>
		[Message((ushort)186)]	[ProtoContract]
		public class CG_ChatClickUrl_Ask
		{
			/// <summary>
			/// url类型
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int Type;
			 /// <summary>
			 /// This request carries a clicked link's Type and Guid. GC_ChatClickUrl_Ret (187)
			 /// repeats both fields with the same tags and the same ulong Guid type, and adds an
			 /// optional Equip.
			 /// </summary>
			 public bool TypeSpecified
			{
				get
				{
					{ return Type != null; }
				}
			}
			/// <summary>
			/// Guid
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public ulong Guid;
			 public bool GuidSpecified
			{
				get
				{
					{ return Guid != null; }
				}
			}
		}
		#endregion
		#region  187<服务器返回查询结果>
		/// <summary>
		/// 服务器返回查询结果
		/// </summary>
		[Message((ushort)187)]	[ProtoContract]
		public class GC_ChatClickUrl_Ret
		{
			/// <summary>
			/// url类型
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int Type;
			 public bool TypeSpecified
			{
				get
				{
					{ return Type != null; }
				}
			}
			/// <summary>
			/// Guid
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public ulong Guid;
			 public bool GuidSpecified
			{
				get
				{
					{ return Guid != null; }
				}
			}
			/// <summary>
			/// 装备
			/// </summary>
			[ProtoMember(3, IsRequired=false) ]
			public GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip Equip;
			 /// <summary>
			 /// In this class, EquipSpecified is the only getter that can return false. When Equip
			 /// is null, the Specified convention leaves optional tag 3 out. After deserialization
			 /// it stays false when the reply carried no equipment.
			 /// </summary>
			 public bool EquipSpecified
			{
				get
				{
					return this.Equip != null;
				}
			}
		}
		#endregion
		#region  188<客户端点击了链接，请求玩家信息>
		/// <summary>
		/// 客户端点击了链接，请求玩家信息
		/// </summary>
		[Message((ushort)188)]	[ProtoContract]
		public class CG_ChatUserInfo_Ask
		{
			/// <summary>
			/// 用户的GUID
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public long Guid;
			 /// <summary>
			 /// Guid is long here but ulong in the click-url messages. Copying an identifier above
			 /// long.MaxValue between them needs an unchecked cast, which turns it negative.
			 /// </summary>
			 public bool GuidSpecified
			{
				get
				{
					{ return Guid != null; }
				}
			}
			/// <summary>
			/// 是否为求组队的玩家
			/// </summary>
			[ProtoMember(2, IsRequired=false) ]
			public bool MemberRequest;
			 /// <summary>
			 /// MemberRequest is optional (IsRequired=false), yet a bool is never null, so this
			 /// getter reports it as present. An explicit false and a missing value look the same
			 /// through it.
			 /// </summary>
			 public bool MemberRequestSpecified
			{
				get
				{
					{ return MemberRequest != null; }
				}
			}
		}
		#endregion
		#region  189<聊天发送文本，发往服务器>
		/// <summary>
		/// 聊天发送文本，发往服务器
		/// </summary>
		[Message((ushort)189)]	[ProtoContract]
		public class CG_ChatSendMsg
		{
			/// <summary>
			/// 消息内容 
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public string Message;
			 /// <summary>
			 /// MessageSpecified is false only when Message is null. An empty string still counts
			 /// as specified.
			 /// </summary>
			 public bool MessageSpecified
			{
				get
				{
					{ return Message != null; }
				}
			}
			/// <summary>
			/// 0-世界 1-队伍 2-帮会 3-私聊 5-阵营
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int MsgType;
			 /// <summary>
			 /// MsgType picks the channel from the codes above. Per TargetId's comment, private
			 /// chat (3) is the channel that uses the receiver id.
			 /// </summary>
			 public bool MsgTypeSpecified
			{
				get
				{
					{ return MsgType != null; }
				}
			}
			/// <summary>
			/// 发来的其他信息
			/// </summary>
			[ProtoMember(3)]
			public List<GC_DispatchEventList.UrlData> UrlData = new List<UrlData>();
			/// <summary>
			/// 私聊时的接收者Id
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public long TargetId;
			 /// <summary>
			 /// UrlData (tag 3) starts as an empty list, not null, so links can be added without
			 /// allocating. An empty list writes no tag-3 entries. TargetId is IsRequired, so it is
			 /// written in every message, including non-private channels, and holds 0 unless
			 /// assigned.
			 /// </summary>
			 public bool TargetIdSpecified
			{
				get
				{
					{ return TargetId != null; }
				}
			}
			/// <summary>
			/// 表情ID
			/// </summary>
			[ProtoMember(5, IsRequired=false) ]
			public int EmotionId;
			 /// <summary>
			 /// EmotionId is optional, but this getter is always true, so an unassigned 0 is still
			 /// reported as present.
			 /// </summary>
			 public bool EmotionIdSpecified
			{
				get
				{
					{ return EmotionId != null; }
				}
			}
		}
		#endregion
		#region  190<快速吼话>
		/// <summary>
		/// 快速吼话
		/// </summary>
		[Message((ushort)190)]	[ProtoContract]
		public class CG_QuickShoutFormTeam
		{
			/// <summary>
			/// 吼话内容
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public string Message;
			 /// <summary>
			 /// A quick shout has only text and links, with no channel or target. Its UrlData list
			 /// uses tag 2, while CG_ChatSendMsg uses tag 3, so the two layouts differ.
			 /// </summary>
			 public bool MessageSpecified
			{
				get
				{
					{ return Message != null; }
				}
			}
			/// <summary>
			/// 发来的其他信息
			/// </summary>
			[ProtoMember(2)]
			public List<GC_DispatchEventList.UrlData> UrlData = new List<UrlData>();
		}
		#endregion
		#region  191<聊天接收文本，收到服务器的消息>
		/// <summary>
		/// 聊天接收文本，收到服务器的消息
		/// </summary>
		[Message((ushort)191)]	[ProtoContract]
		public class GC_ChatGetMsg
		{
			/// <summary>
			/// 消息内容
			/// 
			/// 系统消息指的是飘在屏幕中央的那些提示，这些消息屏蔽的优先级应该是最高的，  	
			/// 尽量不屏蔽系统消息
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public string Message;
			 /// <summary>
			 /// GC_ChatGetMsg delivers one received chat line: text, links, channel, sender id,
			 /// name, sect and level, result, time, voice reference, VIP level and cosmetic ids.
			 /// </summary>
			 public bool MessageSpecified
			{
				get
				{
					{ return Message != null; }
				}
			}
			/// <summary>
			/// 发来的其他信息
			/// </summary>
			[ProtoMember(7)]
			public List<GC_DispatchEventList.UrlData> url = new List<UrlData>();
			/// <summary>
			/// 类型
			/// 
			///  0 世界
			///  1 队伍
			///  2 帮会
			///  3 私聊
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int MsgType;
			 /// <summary>
			 /// url is declared before MsgType but carries tag 7, while MsgType carries tag 2.
			 /// protobuf-net matches members by tag number, not by declaration order, so reordering
			 /// these fields in source leaves the wire format unchanged.
			 /// </summary>
			 public bool MsgTypeSpecified
			{
				get
				{
					{ return MsgType != null; }
				}
			}
			/// <summary>
			/// 发送者的Id
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public long SenderId;
			 public bool SenderIdSpecified
			{
				get
				{
					{ return SenderId != null; }
				}
			}
			/// <summary>
			/// 发送者姓名
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public string SenderName;
			 public bool SenderNameSpecified
			{
				get
				{
					{ return SenderName != null; }
				}
			}
			/// <summary>
			/// 发送者门派
			/// </summary>
			[ProtoMember(5, IsRequired=true) ]
			public int MenPai;
			 public bool MenPaiSpecified
			{
				get
				{
					{ return MenPai != null; }
				}
			}
			/// <summary>
			/// 发送者等级
			/// </summary>
			[ProtoMember(6, IsRequired=true) ]
			public int Level;
			 public bool LevelSpecified
			{
				get
				{
					{ return Level != null; }
				}
			}
			/// <summary>
			/// 1-成功 2-被禁言
			/// </summary>
			[ProtoMember(8, IsRequired=true) ]
			public int Result;
			 /// <summary>
			 /// Result uses tag 8 because url already holds 7. Per its comment, 2 means the sender
			 /// is muted, so the other fields should be read with that outcome in mind.
			 /// </summary>
			 public bool ResultSpecified
			{
				get
				{
					{ return Result != null; }
				}
			}
			/// <summary>
			/// 发送时间
			/// </summary>
			[ProtoMember(9, IsRequired=true) ]
			public long SendTime;
			 public bool SendTimeSpecified
			{
				get
				{
					{ return SendTime != null; }
				}
			}
			/// <summary>
			/// 语音信息GUID
			/// </summary>
			[ProtoMember(10, IsRequired=true) ]
			public ulong SoundDataGuid;
			 /// <summary>
			 /// SoundDataGuid names a voice clip. CG_RequestSoundData (194) sends this same ulong,
			 /// and GC_SendSoundData (195) returns bytes under it. The clip bytes may also arrive
			 /// inline in SoundData, tag 12.
			 /// </summary>
			 public bool SoundDataGuidSpecified
			{
				get
				{
					{ return SoundDataGuid != null; }
				}
			}
			/// <summary>
			/// 发送者Vip等级
			/// </summary>
			[ProtoMember(11, IsRequired=true) ]
			public int Vip;
			 public bool VipSpecified
			{
				get
				{
					{ return Vip != null; }
				}
			}
			/// <summary>
			/// 语音信息
			/// </summary>
			[ProtoMember(12, IsRequired=false) ]
			public byte[] SoundData;
			 /// <summary>
			 /// SoundData is a byte array, so unlike the numeric members this getter returns false
			 /// when it is null, and optional tag 12 is left out. A zero-length array still counts
			 /// as specified.
			 /// </summary>
			 public bool SoundDataSpecified
			{
				get
				{
					return this.SoundData != null;
				}
			}
			/// <summary>
			/// 语音信息长度
			/// </summary>
			[ProtoMember(13, IsRequired=false) ]
			public float SoundDataLength;
			 /// <summary>
			 /// SoundDataLength is a float, and comparing it with null is always true, so 0f reads
			 /// as specified too.
			 /// </summary>
			 public bool SoundDataLengthSpecified
			{
				get
				{
					{ return SoundDataLength != null; }
				}
			}
			/// <summary>
			/// 请求者ID
			/// </summary>
			[ProtoMember(14, IsRequired=false) ]
			public long RecId;
			 /// <summary>
			 /// RecId and WorldId are optional tags 14 and 15. Their getters are always true, so 0
			 /// cannot be told apart from absent through them.
			 /// </summary>
			 public bool RecIdSpecified
			{
				get
				{
					{ return RecId != null; }
				}
			}
			/// <summary>
			/// 请求服ID
			/// </summary>
			[ProtoMember(15, IsRequired=false) ]
			public int WorldId;
			 public bool WorldIdSpecified
			{
				get
				{
					{ return WorldId != null; }
				}
			}
			/// <summary>
			/// 玩家服务器名称
			/// </summary>
			[ProtoMember(16, IsRequired=false) ]
			public string ServerName;
			 /// <summary>
			 /// ServerName is a string, so this getter is false when it is null, and tag 16 is then
			 /// omitted.
			 /// </summary>
			 public bool ServerNameSpecified
			{
				get
				{
					return this.ServerName != null;
				}
			}
			/// <summary>
			/// 头像ID
			/// </summary>
			[ProtoMember(17, IsRequired=false) ]
			public int HeadPeiShiId;
			 public bool HeadPeiShiIdSpecified
			{
				get
				{
					{ return HeadPeiShiId != null; }
				}
			}
			/// <summary>
			/// 菜单ID
			/// </summary>
			[ProtoMember(18, IsRequired=false) ]
			public int ChatPeiShiId;
			 public bool ChatPeiShiIdSpecified
			{
				get
				{
					{ return ChatPeiShiId != null; }
				}
			}
			/// <summary>
			/// 表情Id
			/// </summary>
			[ProtoMember(19, IsRequired=false) ]
			public int EmotionId;
			 /// <summary>
			 /// EmotionId here is tag 19, while in CG_ChatSendMsg it is tag 5. Tags are per class,
			 /// so the two fields cannot be copied by tag.
			 /// </summary>
			 public bool EmotionIdSpecified
			{
				get
				{
					{ return EmotionId != null; }
				}
			}
		}
		#endregion
		#region  192<url数据包>
		/// <summary>
		/// url数据包
		/// </summary>
		[Message((ushort)192)]	[ProtoContract]
		public class UrlData
		{
			/// <summary>
			/// url类型
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int UrlType;
			 /// <summary>
			 /// UrlData describes one link span in a chat text. UrlType is tag 1, StartPos tag 2,
			 /// ShowStr tag 3, Params tag 4 and the optional Equip tag 5. There is no length
			 /// member, so apart from StartPos, only ShowStr, Params and Equip describe the link.
			 /// </summary>
			 public bool UrlTypeSpecified
			{
				get
				{
					{ return UrlType != null; }
				}
			}
			/// <summary>
			/// 数据包参数
			/// </summary>
			[ProtoMember(4)]
			public List<string> Params = new List<string>();
			/// <summary>
			/// 文本起始位置
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int StartPos;
			 /// <summary>
			 /// Params is declared before StartPos but uses tag 4. It starts as an empty list, so a
			 /// link without parameters writes nothing for tag 4.
			 /// </summary>
			 public bool StartPosSpecified
			{
				get
				{
					{ return StartPos != null; }
				}
			}
			/// <summary>
			/// 展示字符串
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public string ShowStr;
			 /// <summary>
			 /// ShowStrSpecified is false only when ShowStr is null. An empty display string is
			 /// still written.
			 /// </summary>
			 public bool ShowStrSpecified
			{
				get
				{
					{ return ShowStr != null; }
				}
			}
			/// <summary>
			/// 装备
			/// </summary>
			[ProtoMember(5, IsRequired=false) ]
			public GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip Equip;
			 /// <summary>
			 /// Equip uses the same nested ChatShowEquip type as GC_ChatClickUrl_Ret. It is omitted
			 /// when null.
			 /// </summary>
			 public bool EquipSpecified
			{
				get
				{
					return this.Equip != null;
				}
			}
		}
		#endregion
		#region  193<声音聊天请求,其中包含了发言信息>
		/// <summary>
		/// 声音聊天请求,其中包含了发言信息
		/// </summary>
		[Message((ushort)193)]	[ProtoContract]
		public class CG_ChatSoundMsg_Ask
		{
			/// <summary>
			/// 消息内容
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public string Message;
			 /// <summary>
			 /// This voice request carries text plus raw audio. Its channel member is named Channal
			 /// and sits at tag 4, whereas CG_ChatSendMsg names it MsgType at tag 2.
			 /// </summary>
			 public bool MessageSpecified
			{
				get
				{
					{ return Message != null; }
				}
			}
			/// <summary>
			/// 语音数据
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public byte[] Sound;
			 /// <summary>
			 /// SoundSpecified is false when Sound is null, even though tag 2 is marked IsRequired.
			 /// </summary>
			 public bool SoundSpecified
			{
				get
				{
					{ return Sound != null; }
				}
			}
			/// <summary>
			/// 语音信息长度
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public float SoundDataLength;
			 public bool SoundDataLengthSpecified
			{
				get
				{
					{ return SoundDataLength != null; }
				}
			}
			/// <summary>
			/// 0-世界 1-队伍 2-帮会 3-私聊  5-阵营
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public int Channal;
			 /// <summary>
			 /// Channal uses the same codes as CG_ChatSendMsg.MsgType: 0 world, 1 team, 2 guild, 3
			 /// private, 5 camp. Code 4 is not listed.
			 /// </summary>
			 public bool ChannalSpecified
			{
				get
				{
					{ return Channal != null; }
				}
			}
			/// <summary>
			/// 私聊时的接收者Id
			/// </summary>
			[ProtoMember(5, IsRequired=true) ]
			public long TargetId;
			 /// <summary>
			 /// Per its comment, TargetId names the receiver for private voice chat. Because it is
			 /// IsRequired, it is written on every channel.
			 /// </summary>
			 public bool TargetIdSpecified
			{
				get
				{
					{ return TargetId != null; }
				}
			}
		}
		#endregion
		#region  194<客户端请求语音包>
		/// <summary>
		/// 客户端请求语音包
		/// </summary>
		[Message((ushort)194)]	[ProtoContract]
		public class CG_RequestSoundData
		{
			/// <summary>
			/// SoundDataGuid
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public ulong SoundDataGuid;
			 /// <summary>
			 /// The request holds only SoundDataGuid. It matches the ulong that GC_ChatGetMsg
			 /// carried for the clip.
			 /// </summary>
			 public bool SoundDataGuidSpecified
			{
				get
				{
					{ return SoundDataGuid != null; }
				}
			}
		}
		#endregion
		#region  195<服务器返回语音包>
		/// <summary>
		/// 服务器返回语音包
		/// </summary>
		[Message((ushort)195)]	[ProtoContract]
		public class GC_SendSoundData
		{
			/// <summary>
			/// SoundDataGuid
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public ulong SoundDataGuid;
			 public bool SoundDataGuidSpecified
			{
				get
				{
					{ return SoundDataGuid != null; }
				}
			}
			/// <summary>
			/// SoundData
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public byte[] SoundData;
			 /// <summary>
			 /// This getter returns false when SoundData is null, so a reply without bytes can be
			 /// detected through it, unlike the always-true guid getter above.
			 /// </summary>
			 public bool SoundDataSpecified
			{
				get
				{
					return this.SoundData != null;
				}
			}
		}
		#endregion
		#region  196<系统广播信息>
		/// <summary>
		/// 系统广播信息
		/// </summary>
		[Message((ushort)196)]	[ProtoContract]
		public class GC_SystemBroadcastMsg
		{
			/// <summary>
			/// 系统广播ID
			/// 改用枚举的系统类型
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int DicId;
			 /// <summary>
			 /// DicId and SystemType use tags 1 and 2. ParamList (5) and url (6) are declared
			 /// before UserName (3) and UserGuid (4); only the tag numbers matter on the wire. Both
			 /// lists start empty.
			 /// </summary>
			 public bool DicIdSpecified
			{
				get
				{
					{ return DicId != null; }
				}
			}
			/// <summary>
			/// 系统类型
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int SystemType;
			 public bool SystemTypeSpecified
			{
				get
				{
					{ return SystemType != null; }
				}
			}
			/// <summary>
			/// 系统参数
			/// </summary>
			[ProtoMember(5)]
			public List<string> ParamList = new List<string>();
			/// <summary>
			/// 带有链接的数据包
			/// </summary>
			[ProtoMember(6)]
			public List<GC_DispatchEventList.UrlData> url = new List<UrlData>();
			/// <summary>
			/// 玩家名称
			/// 用来做链接
			/// </summary>
			[ProtoMember(3, IsRequired=false) ]
			public string UserName;
			 /// <summary>
			 /// UserName is optional and omitted when null. Per its comment, it is used to build a
			 /// player link.
			 /// </summary>
			 public bool UserNameSpecified
			{
				get
				{
					return this.UserName != null;
				}
			}
			/// <summary>
			/// 玩家id
			/// </summary>
			[ProtoMember(4, IsRequired=false) ]
			public long UserGuid;
			 /// <summary>
			 /// UserGuid is an optional long whose getter is always true. A broadcast without a
			 /// player therefore still reads as specified, with value 0.
			 /// </summary>
			 public bool UserGuidSpecified
			{
				get
				{
					{ return UserGuid != null; }
				}
			}
			/// <summary>
			/// 系统消息对应表格里的消息，例如：基础战斗模块(FUN_Basefight)或天赋模块(Fun_Aptitude)
			/// </summary>
			[ProtoMember(7, IsRequired=false) ]
			public string DicInfo;
			 /// <summary>
			 /// DicInfo is optional and omitted when null.
			 /// </summary>
			 public bool DicInfoSpecified
			{
				get
				{
					return this.DicInfo != null;
				}
			}
		}
		#endregion
		#region  197<清除所有聊天记录>
		/// <summary>
		/// 清除所有聊天记录
		/// </summary>
		[Message((ushort)197)]	[ProtoContract]
		public class GC_CleanChat
		{
		}
		#endregion
		#region  198<仙玉强化>
		/// <summary>
		/// 仙玉强化
		/// </summary>
		[Message((ushort)198)]	[ProtoContract]
		public class CG_GodEquipStrengthen_Ask
		{
			/// <summary>
			/// 仙玉guid
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public long ItemGuidId;
			 public bool ItemGuidIdSpecified
			{
				get
				{
					{ return ItemGuidId != null; }
				}
			}
			/// <summary>
			/// True：有保底券、False 没有保底券
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public bool HaveHopeItem;
			 /// <summary>
			 /// HaveHopeItem tells the server whether a guarantee voucher is held. false means
			 /// there is none, and it is always written because of IsRequired.
			 /// </summary>
			 public bool HaveHopeItemSpecified
			{
				get
				{
					{ return HaveHopeItem != null; }
				}
			}
		}
		#endregion
		#region  199<仙玉强化返回>
		/// <summary>
		/// 仙玉强化返回
		/// </summary>
		[Message((ushort)199)]	[ProtoContract]
		public class GC_GodEquipStrengthen_Ret
		{
			/// <summary>
			/// 强化等级
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int Level;
			 /// <summary>
			 /// Level is the strengthening level after the attempt. CurHopeExp carries the current
			 /// guarantee points.
			 /// </summary>
			 public bool LevelSpecified
			{
				get
				{
					{ return Level != null; }
				}
			}
			/// <summary>
			/// 当前保底点数
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int CurHopeExp;
			 public bool CurHopeExpSpecified
			{
				get
				{
					{ return CurHopeExp != null; }
				}
			}
			/// <summary>
			/// 仙玉部位
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int EquipPart;
			 public bool EquipPartSpecified
			{
				get
				{
					{ return EquipPart != null; }
				}
			}
			/// <summary>
			/// true：强化成功 false：强化失败
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public bool Succ;
			 public bool SuccSpecified
			{
				get
				{
					{ return Succ != null; }
				}
			}
			/// <summary>
			/// 保底券结果,条件达成，但保底没成功
			/// </summary>
			[ProtoMember(5, IsRequired=true) ]
			public bool HopeSucc;
			 /// <summary>
			 /// Per its comment, HopeSucc reports the voucher outcome separately from Succ: it
			 /// covers the case where the condition was met but the guarantee did not succeed.
			 /// </summary>
			 public bool HopeSuccSpecified
			{
				get
				{
					{ return HopeSucc != null; }
				}
			}
			/// <summary>
			/// 0 普通成功 1仙玉强化保底成功 2 失败  3 雷劫仙玉成功 4雷劫仙玉失败  5仙玉强化保底十次  6雷劫仙玉保底十次
			/// </summary>
			[ProtoMember(6, IsRequired=true) ]
			public int StrResult;
			 /// <summary>
			 /// StrResult refines Succ. Per its comment, 0, 1 and 3 are kinds of success, 2 and 4
			 /// are failures, and 5 and 6 mark the ten-time guarantee cases for god jade and
			 /// thunder-tribulation jade.
			 /// </summary>
			 public bool StrResultSpecified
			{
				get
				{
					{ return StrResult != null; }
				}
			}
		}
		#endregion
		#region  200<灵力石镶嵌请求>
		/// <summary>
		/// 灵力石镶嵌请求
		/// </summary>
		[Message((ushort)200)]	[ProtoContract]
		public class CG_DiamondInlay_Ask
		{
			/// <summary>
			/// 装备位置
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int equipPoint;
			 /// <summary>
			 /// equipPoint and slotIndex together address one socket on one equipped item.
			 /// diamondId names the stone to place there.
			 /// </summary>
			 public bool equipPointSpecified
			{
				get
				{
					{ return equipPoint != null; }
				}
			}
			/// <summary>
			/// 镶嵌槽位
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int slotIndex;
			 public bool slotIndexSpecified
			{
				get
				{
					{ return slotIndex != null; }
				}
			}
			/// <summary>
			/// 灵力石id
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int diamondId;
			 public bool diamondIdSpecified
			{
				get
				{
					{ return diamondId != null; }
				}
			}
			/// <summary>
			/// 是否是替换（true：是替换操作，false：｜ 不是替换而是镶嵌新的）
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public bool isReplace;
			 public bool isReplaceSpecified
			{
				get
				{
					{ return isReplace != null; }
				}
			}
			/// <summary>
			/// 灵力石guid(只有替换时才使用这个字段）
			/// </summary>
			[ProtoMember(5, IsRequired=false) ]
			public long diamondGuid;
			 /// <summary>
			 /// diamondGuid is used only when isReplace is true. Its getter reports it present even
			 /// as 0, so read isReplace to learn whether a replacement guid was meant.
			 /// </summary>
			 public bool diamondGuidSpecified
			{
				get
				{
					{ return diamondGuid != null; }
				}
			}
		}
		#endregion
		#region  201<镶嵌返回>
		/// <summary>
		/// 镶嵌返回
		/// </summary>
		[Message((ushort)201)]	[ProtoContract]
		public class GC_DiamondInlay_Ret
		{
			/// <summary>
			/// result
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int result;
			 /// <summary>
			 /// The reply echoes equipPoint, slotIndex and diamondId at tags 2–4 next to result.
			 /// The result codes are not spelled out in this class.
			 /// </summary>
			 public bool resultSpecified
			{
				get
				{
					{ return result != null; }
				}
			}
			/// <summary>
			/// equipPoint
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int equipPoint;
			 public bool equipPointSpecified
			{
				get
				{
					{ return equipPoint != null; }
				}
			}
			/// <summary>
			/// slotIndex
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int slotIndex;
			 public bool slotIndexSpecified
			{
				get
				{
					{ return slotIndex != null; }
				}
			}
			/// <summary>
			/// diamondId
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public int diamondId;
			 public bool diamondIdSpecified
			{
				get
				{
					{ return diamondId != null; }
				}
			}
			/// <summary>
			/// 洗练变更等级
			/// </summary>
			[ProtoMember(5, IsRequired=false) ]
			public int cuilianLevel;
			 /// <summary>
			 /// cuilianLevel is an optional tag 5 whose getter is always true, so an unchanged 0
			 /// still reads as present.
			 /// </summary>
			 public bool cuilianLevelSpecified
			{
				get
				{
					{ return cuilianLevel != null; }
				}
			}
		}
		#endregion
		#region  202<镶嵌卸下请求>
		/// <summary>
		/// 镶嵌卸下请求
		/// </summary>
		[Message((ushort)202)]	[ProtoContract]
		public class CG_DiamondTakeOff_Ask
		{
			/// <summary>
			/// 装备位置
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int equipPoint;
			 /// <summary>
			 /// The take-off request reuses tags 1–3 from CG_DiamondInlay_Ask, without the replace
			 /// flag or the guid.
			 /// </summary>
			 public bool equipPointSpecified
			{
				get
				{
					{ return equipPoint != null; }
				}
			}
			/// <summary>
			/// 镶嵌槽位
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int slotIndex;
			 public bool slotIndexSpecified
			{
				get
				{
					{ return slotIndex != null; }
				}
			}
			/// <summary>
			/// 灵力石id
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int diamondId;
			 public bool diamondIdSpecified
			{
				get
				{
					{ return diamondId != null; }
				}
			}
		}
		#endregion
		#region  203<镶嵌卸下返回>
		/// <summary>
		/// 镶嵌卸下返回
		/// </summary>
		[Message((ushort)203)]	[ProtoContract]
		public class GC_DiamondTakeOff_Ret
		{
			/// <summary>
			/// result
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int result;
			 /// <summary>
			 /// The take-off reply has the same tags 1–4 as GC_DiamondInlay_Ret, without
			 /// cuilianLevel.
			 /// </summary>
			 public bool resultSpecified
			{
				get
				{
					{ return result != null; }
				}
			}
			/// <summary>
			/// equipPoint
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int equipPoint;
			 public bool equipPointSpecified
			{
				get
				{
					{ return equipPoint != null; }
				}
			}
			/// <summary>
			/// slotIndex
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int slotIndex;
			 public bool slotIndexSpecified
			{
				get
				{
					{ return slotIndex != null; }
				}
			}
			/// <summary>
			/// diamondId
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public int diamondId;
			 public bool diamondIdSpecified
			{
				get
				{
					{ return diamondId != null; }
				}
			}
		}
		#endregion
		#region  204<场景ID改变>
		/// <summary>
		/// 场景ID改变
		/// </summary>
		[Message((ushort)204)]	[ProtoContract]
		public class GC_DimensionIdChange
		{
			/// <summary>
			/// 场景ID【SceneConfigId】
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int DimensionId;
			 /// <summary>
			 /// DimensionId is the scene config id of the new scene, per its comment.
			 /// </summary>
			 public bool DimensionIdSpecified
			{
				get
				{
					{ return DimensionId != null; }
				}
			}
		}
		#endregion
		#region  205<操作结果>
		/// <summary>
		/// 操作结果
		/// </summary>
		[Message((ushort)205)]	[ProtoContract]
		public class GC_OperateResult
		{
			/// <summary>
			/// 结果ID
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int OperateResultId;
			 /// <summary>
			 /// OperateResultId is the only field. It identifies which operation result to report.
			 /// </summary>
			 public bool OperateResultIdSpecified
			{
				get
				{
					{ return OperateResultId != null; }
				}
			}
		}
		#endregion
		#region  206<玩家返回轮次反馈>
		/// <summary>
		/// 玩家返回轮次反馈
		/// </summary>
		[Message((ushort)206)]	[ProtoContract]
		public class GC_MissionRoundResponse
		{
			/// <summary>
			/// 脚本id
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int RoundConfigId;
			 /// <summary>
			 /// RoundConfigId names the script and ResponseId the returned result for that round.
			 /// </summary>
			 public bool RoundConfigIdSpecified
			{
				get
				{
					{ return RoundConfigId != null; }
				}
			}
			/// <summary>
			/// 返回结果ID
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int ResponseId;
			 public bool ResponseIdSpecified
			{
				get
				{
					{ return ResponseId != null; }
				}
			}
		}
		#endregion
		#region  207<剧情副本请求返回>
		/// <summary>
		/// 剧情副本请求返回
		/// </summary>
		[Message((ushort)207)]	[ProtoContract]
		public class GC_RetRequestCopyScene
		{
			/// <summary>
			/// 违规的位置坐标列表
			/// </summary>
			[ProtoMember(1)]
			public List<long> UserViolatePos = new List<long>();
			/// <summary>
			/// 违规的地图等级列表
			/// </summary>
			[ProtoMember(2)]
			public List<long> UserViolateLvl = new List<long>();
			/// <summary>
			/// 违规的地图次数列表
			/// </summary>
			[ProtoMember(3)]
			public List<long> UserViolateTimes = new List<long>();
			/// <summary>
			/// 违规的地图境界列表
			/// </summary>
			[ProtoMember(4)]
			public List<long> UserViolateJQ = new List<long>();
			/// <summary>
			/// 违规的地图境界大阶列表
			/// </summary>
			[ProtoMember(5)]
			public List<long> UserViolateJingJie = new List<long>();
			/// <summary>
			/// 违规的角色死亡列表
			/// </summary>
			[ProtoMember(6)]
			public List<long> UserDead = new List<long>();
			/// <summary>
			/// 猎灵脚本ID
			/// </summary>
			[ProtoMember(7, IsRequired=true) ]
			public int IdScript;
			 /// <summary>
			 /// The six violation lists above, and the two below, are separate repeated long
			 /// fields. Each starts empty, so a kind with no violations sends no entries for its
			 /// tag and deserializes to an empty list, not null.
			 /// </summary>
			 public bool IdScriptSpecified
			{
				get
				{
					{ return IdScript != null; }
				}
			}
			/// <summary>
			/// 猎灵副本ID
			/// </summary>
			[ProtoMember(8, IsRequired=true) ]
			public int IdObj;
			 public bool IdObjSpecified
			{
				get
				{
					{ return IdObj != null; }
				}
			}
			/// <summary>
			/// 剧情副本违规列表
			/// </summary>
			[ProtoMember(9)]
			public List<long> UserViolateStory = new List<long>();
			/// <summary>
			/// 实施飞行次数列表
			/// </summary>
			[ProtoMember(10)]
			public List<long> UserViolateFly = new List<long>();
			/// <summary>
			/// 副本任务信息读取
			/// </summary>
			[ProtoMember(11, IsRequired=false) ]
			public bool UserHaveMission;
			 /// <summary>
			 /// UserHaveMission, TeamLeaderLevel and NotTeamLeader are optional bools whose getters
			 /// are always true, so false and absent look the same through them.
			 /// </summary>
			 public bool UserHaveMissionSpecified
			{
				get
				{
					{ return UserHaveMission != null; }
				}
			}
			/// <summary>
			/// 队伍等级是否符合
			/// </summary>
			[ProtoMember(12, IsRequired=false) ]
			public bool TeamLeaderLevel;
			 public bool TeamLeaderLevelSpecified
			{
				get
				{
					{ return TeamLeaderLevel != null; }
				}
			}
			/// <summary>
			/// 不是队伍队长
			/// </summary>
			[ProtoMember(13, IsRequired=false) ]
			public bool NotTeamLeader;
			 public bool NotTeamLeaderSpecified
			{
				get
				{
					{ return NotTeamLeader != null; }
				}
			}
		}
		#endregion
		#region  208<装备属性洗练>
		/// <summary>
		/// 装备属性洗练
		/// </summary>
		[Message((ushort)208)]	[ProtoContract]
		public class CG_EquipExAttrSop_Ask
		{
			/// <summary>
			/// 装备Guid
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public long EquipGuidId;
			 /// <summary>
			 /// EquipGuidId picks the item. SopCount and LockNum give how many attribute lines are
			 /// rerolled and how many are locked. SopType 0 costs nothing and 1 consumes an item.
			 /// </summary>
			 public bool EquipGuidIdSpecified
			{
				get
				{
					{ return EquipGuidId != null; }
				}
			}
			/// <summary>
			/// 本次洗练条数
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int SopCount;
			 public bool SopCountSpecified
			{
				get
				{
					{ return SopCount != null; }
				}
			}
			/// <summary>
			/// 锁定条数
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int LockNum;
			 public bool LockNumSpecified
			{
				get
				{
					{ return LockNum != null; }
				}
			}
			/// <summary>
			/// 洗炼类型 0无消耗 1道具
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public int SopType;
			 public bool SopTypeSpecified
			{
				get
				{
					{ return SopType != null; }
				}
			}
		}
		#endregion
		#region  209<属性洗练返回>
		/// <summary>
		/// 属性洗练返回
		/// </summary>
		[Message((ushort)209)]	[ProtoContract]
		public class GC_EquipExAttrSop_Ret
		{
			/// <summary>
			/// 装备Guid
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public long EquipGuidId;
			 /// <summary>
			 /// EquipExAttrList returns the rerolled attributes, using the SMDEquipExAttr type
			 /// nested under GC_SearchFriend_Ret. It starts empty.
			 /// </summary>
			 public bool EquipGuidIdSpecified
			{
				get
				{
					{ return EquipGuidId != null; }
				}
			}
			/// <summary>
			/// 洗练属性
			/// </summary>
			[ProtoMember(2)]
			public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipExAttr> EquipExAttrList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipExAttr>();
			/// <summary>
			/// true:成功  false失败
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public bool Succ;
			 /// <summary>
			 /// Succ is always written, and this getter is always true, so false is a real failure
			 /// report, not a missing field.
			 /// </summary>
			 public bool SuccSpecified
			{
				get
				{
					{ return Succ != null; }
				}
			}
			/// <summary>
			/// 洗炼类型 0无消耗 1道具
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public int SopType;
			 /// <summary>
			 /// SopType echoes the request's 0 (no cost) or 1 (item) mode.
			 /// </summary>
			 public bool SopTypeSpecified
			{
				get
				{
					{ return SopType != null; }
				}
			}
		}
		#endregion
		#region  210<属性洗练保存>
		/// <summary>
		/// 属性洗练保存
		/// </summary>
		[Message((ushort)210)]	[ProtoContract]
		public class CG_EquipExAttrSopSave_Ask
		{
			/// <summary>
			/// 装备Guid
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public long EquipGuidId;
			 public bool EquipGuidIdSpecified
			{
				get
				{
					{ return EquipGuidId != null; }
				}
			}
			/// <summary>
			/// 0:替换第INdex条 1:替换所有条数
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int ListNameNum;
			 /// <summary>
			 /// ListNameNum 0 keeps the rerolled result for a single indexed line, and 1 replaces
			 /// every line.
			 /// </summary>
			 public bool ListNameNumSpecified
			{
				get
				{
					{ return ListNameNum != null; }
				}
			}
			/// <summary>
			/// 洗练类型 0无消耗 1道具
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int SopType;
			 public bool SopTypeSpecified
			{
				get
				{
					{ return SopType != null; }
				}
			}
		}
		#endregion
		#region  211<洗练属性替换保存>
		/// <summary>
		/// 洗练属性替换保存
		/// </summary>
		[Message((ushort)211)]	[ProtoContract]
		public class GC_EquipExAttrSopSave_Ret
		{
			/// <summary>
			/// 装备Guid
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public long EquipGuidId;
			 /// <summary>
			 /// The save reply repeats the request's ListNameNum and SopType, and adds Succ.
			 /// </summary>
			 public bool EquipGuidIdSpecified
			{
				get
				{
					{ return EquipGuidId != null; }
				}
			}
			/// <summary>
			/// 保存成功
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public bool Succ;
			 public bool SuccSpecified
			{
				get
				{
					{ return Succ != null; }
				}
			}
			/// <summary>
			/// 0:替换第INdex条 1:替换所有条数
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int ListNameNum;
			 public bool ListNameNumSpecified
			{
				get
				{
					{ return ListNameNum != null; }
				}
			}
			/// <summary>
			/// 洗练类型 0无消耗 1道具
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public int SopType;
			 public bool SopTypeSpecified
			{
				get
				{
					{ return SopType != null; }
				}
			}
		}
		#endregion
		#region  212<装备手动打造请求>
		/// <summary>
		/// 装备手动打造请求
		/// </summary>
		[Message((ushort)212)]	[ProtoContract]
		public class CG_EquipHandMade_Ask
		{
			/// <summary>
			/// 打造之后的装备ID
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int EquipId;
			 /// <summary>
			 /// EquipId is the item produced by crafting. MadeMatialItem and MadeGrainItem are the
			 /// material and grain ids it consumes.
			 /// </summary>
			 public bool EquipIdSpecified
			{
				get
				{
					{ return EquipId != null; }
				}
			}
			/// <summary>
			/// 打造所需要的材料
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int MadeMatialItem;
			 public bool MadeMatialItemSpecified
			{
				get
				{
					{ return MadeMatialItem != null; }
				}
			}
			/// <summary>
			/// 打造所需谷物
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public int MadeGrainItem;
			 public bool MadeGrainItemSpecified
			{
				get
				{
					{ return MadeGrainItem != null; }
				}
			}
			/// <summary>
			/// 是否消耗强化保护符
			/// </summary>
			[ProtoMember(4, IsRequired=true) ]
			public bool HaveStrengthenItem;
			 public bool HaveStrengthenItemSpecified
			{
				get
				{
					{ return HaveStrengthenItem != null; }
				}
			}
			/// <summary>
			/// 是否消耗锁定符
			/// </summary>
			[ProtoMember(5, IsRequired=true) ]
			public bool HaveLockItem;
			 public bool HaveLockItemSpecified
			{
				get
				{
					{ return HaveLockItem != null; }
				}
			}
			/// <summary>
			/// 0绑定材料||银币，1非绑定材料||银元宝
			/// </summary>
			[ProtoMember(6, IsRequired=true) ]
			public int LockType;
			 /// <summary>
			 /// LockType 0 pays with bound materials or silver coins, and 1 with unbound materials
			 /// or silver ingots.
			 /// </summary>
			 public bool LockTypeSpecified
			{
				get
				{
					{ return LockType != null; }
				}
			}
		}
		#endregion
		#region  213<打造回复>
		/// <summary>
		/// 打造回复
		/// </summary>
		[Message((ushort)213)]	[ProtoContract]
		public class GC_EquipHandMade_Ret
		{
			/// <summary>
			/// 打造的结果 1服务器异常 2验证非法 3脚本获取失败 4材料所存在材料 5打造成功 6材料不足 7达到打造物品上限
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int Result;
			 /// <summary>
			 /// Per its comment, only Result 5 means crafting succeeded. The other codes cover
			 /// server error, failed validation, script lookup failure, material state, not enough
			 /// material and reaching the crafting limit.
			 /// </summary>
			 public bool ResultSpecified
			{
				get
				{
					{ return Result != null; }
				}
			}
			/// <summary>
			/// 装备ID
			/// </summary>
			[ProtoMember(2, IsRequired=true) ]
			public int EquipId;
			 public bool EquipIdSpecified
			{
				get
				{
					{ return EquipId != null; }
				}
			}
			/// <summary>
			/// 创建装备的GuidId
			/// </summary>
			[ProtoMember(3, IsRequired=true) ]
			public long EquipGuid;
			 public bool EquipGuidSpecified
			{
				get
				{
					{ return EquipGuid != null; }
				}
			}
		}
		#endregion
		#region  214<天纹升级>
		/// <summary>
		/// 天纹升级
		/// </summary>
		[Message((ushort)214)]	[ProtoContract]
		public partial class GC_TattooLeveUp
		{
			/// <summary>
			/// In this declaration, TattooLevel is the single tagged field and has no Specified
			/// companion, so its writing depends only on IsRequired.
			/// </summary>
			[ProtoMember(1, IsRequired=true) ]
			public int TattooLevel;
		}
		#endregion
	}
}
