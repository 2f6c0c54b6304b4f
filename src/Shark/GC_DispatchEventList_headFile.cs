#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0162

namespace Shark {
    using scg = global::System.Collections.Generic;

    public partial class GC_DispatchEventList  {


       
        public partial class GC_SearchFriend_Ret  {
        

			[global::MessageAttribute((ushort)566)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_SelectAvatar  {
				/// <summary>
				///    
				///头像Id
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int Id = default(int);
				/// <summary>
				/// Returning true makes protobuf-net write Id even when it is 0; tag 1 as a varint
				/// has key 0x08, so Id = 0 goes out as 0x08 0x00 rather than being skipped.
				/// </summary>
				public bool IdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)567)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_MonsterPlayAnima  {
				/// <summary>
				///    
				///播放动作的实体ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int ObjId = default(int);
				/// <summary>
				///    
				///动作ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
				public int AnimaId = default(int);
				/// <summary>
				/// Forces ObjId (tag 1, key 0x08) onto the wire whatever its value.
				/// </summary>
				public bool ObjIdSpecified {
					get { return true; }
				}
				/// <summary>
				/// AnimaId uses tag 2, so its key is (2 &lt;&lt; 3) | 0 = 0x10, written even for 0.
				/// </summary>
				public bool AnimaIdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)568)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_FleeBugPostition  { 
          
			}
         
			[global::MessageAttribute((ushort)569)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_ShowConfirmUI  {
				/// <summary>
				///    
				///确认点击类型
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int ConfirmType = default(int);
				/// <summary>
				///    
				///附加参数 
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public int Param1 = default(int);
				/// <summary>
				///    
				///附加参数 
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = false)]
				public int Param2 = default(int);
				/// <summary>
				///    
				///附加参数 
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = false)]
				public int Param3 = default(int);
				/// <summary>
				/// ConfirmType is written unconditionally under tag 1; with Param1 to Param3 also
				/// forced, this message always carries four fields.
				/// </summary>
				public bool ConfirmTypeSpecified {
					get { return true; }
				}
				/// <summary>
				/// Param1 is declared with IsRequired false, but this getter still returns true, so
				/// a zero Param1 is sent as 0x10 0x00; a negative value such as -1 takes ten varint
				/// bytes under protobuf-net's default two's-complement int encoding.
				/// </summary>
				public bool Param1Specified {
					get { return true; }
				}
				/// <summary>
				/// Param2 sits under tag 3, key 0x18, and is always written.
				/// </summary>
				public bool Param2Specified {
					get { return true; }
				}
				/// <summary>
				/// Param3 sits under tag 4, key 0x20, and is always written.
				/// </summary>
				public bool Param3Specified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)570)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_ComfirmOperation  {
				/// <summary>
				///    
				///确认点击类型
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int ConfirmType = default(int);
				/// <summary>
				///    
				///附加参数 
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public int Param1 = default(int);
				/// <summary>
				///    
				///附加参数 
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = false)]
				public int Param2 = default(int);
				/// <summary>
				///    
				///附加参数 
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = false)]
				public int Param3 = default(int);
				/// <summary>
				/// Same tag numbers 1 to 4 and the same int types as GC_ShowConfirmUI, so the two
				/// classes produce identical bytes for the same four values.
				/// </summary>
				public bool ConfirmTypeSpecified {
					get { return true; }
				}
				/// <summary>
				/// Forces the optional Param1 onto the wire, as in GC_ShowConfirmUI.
				/// </summary>
				public bool Param1Specified {
					get { return true; }
				}
				/// <summary>
				/// Param2 is tag 3 and always written.
				/// </summary>
				public bool Param2Specified {
					get { return true; }
				}
				/// <summary>
				/// Param3 is tag 4 and always written.
				/// </summary>
				public bool Param3Specified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)571)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_CopySceneFinish  { 
          
			}
         
			[global::MessageAttribute((ushort)572)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_GuildDefenceState  {
				/// <summary>
				///    
				///是否需要打开战场界面
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = false)]
				public bool NeedOpenUI = default(bool);
				/// <summary>
				///    
				///活动状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public int State = default(int);
				/// <summary>
				///    
				///下一波的开始时间
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = false)]
				public long NextTime = default(long);
				/// <summary>
				///    
				///下次精英怪的开始时间
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = false)]
				public long SpecialNextTime = default(long);
				/// <summary>
				///    
				///总积分
				/// </summary>
				[global::ProtoBuf.ProtoMember(5, IsRequired = false)]
				public int Point = default(int);
				/// <summary>
				///    
				///个人杀怪积分
				/// </summary>
				[global::ProtoBuf.ProtoMember(6, IsRequired = false)]
				public int KillCount = default(int);
				/// <summary>
				///    
				///各个据点的血量
				/// </summary>
				[global::ProtoBuf.ProtoMember(7, IsRequired = false)]
				public System.Collections.Generic.List<int> FlagHp = new System.Collections.Generic.List<int>();
				/// <summary>
				///    
				///X坐标
				/// </summary>
				[global::ProtoBuf.ProtoMember(8, IsRequired = false)]
				public System.Collections.Generic.List<float> FlagPosX = new System.Collections.Generic.List<float>();
				/// <summary>
				///    
				///Z坐标
				/// </summary>
				[global::ProtoBuf.ProtoMember(9, IsRequired = false)]
				public System.Collections.Generic.List<float> FlagPosZ = new System.Collections.Generic.List<float>();
				/// <summary>
				///9  加入的额外经验
				/// </summary>
				[global::ProtoBuf.ProtoMember(10, IsRequired = false)]
				public long AddExp = default(long);
				/// <summary>
				///    
				///是否拉开战斗界面
				/// </summary>
				[global::ProtoBuf.ProtoMember(11, IsRequired = false)]
				public bool IsCheckBegin = default(bool);
				/// <summary>
				/// NeedOpenUI is written as tag 1 with a one-byte value, 0x08 0x00 for false or
				/// 0x08 0x01 for true. The three lists FlagHp, FlagPosX and FlagPosZ have no
				/// Specified property; they are written only when non-empty, and nothing in the
				/// class keeps their lengths equal.
				/// </summary>
				public bool NeedOpenUISpecified {
					get { return true; }
				}
				/// <summary>
				/// State is tag 2 and is written even when 0.
				/// </summary>
				public bool StateSpecified {
					get { return true; }
				}
				/// <summary>
				/// NextTime is a long varint under tag 3 (key 0x18); large values can take up to
				/// ten bytes.
				/// </summary>
				public bool NextTimeSpecified {
					get { return true; }
				}
				/// <summary>
				/// SpecialNextTime is tag 4 (key 0x20), forced like NextTime.
				/// </summary>
				public bool SpecialNextTimeSpecified {
					get { return true; }
				}
				/// <summary>
				/// Point is tag 5, key 0x28.
				/// </summary>
				public bool PointSpecified {
					get { return true; }
				}
				/// <summary>
				/// KillCount is tag 6, key 0x30.
				/// </summary>
				public bool KillCountSpecified {
					get { return true; }
				}
				/// <summary>
				/// AddExp is tag 10, so its key is (10 &lt;&lt; 3) | 0 = 80, or 0x50.
				/// </summary>
				public bool AddExpSpecified {
					get { return true; }
				}
				/// <summary>
				/// IsCheckBegin is tag 11, key (11 &lt;&lt; 3) | 0 = 88, or 0x58.
				/// </summary>
				public bool IsCheckBeginSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)573)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_RemoveCDTime  {
				/// <summary>
				///    
				///技能类型ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int CDTimeId = default(int);
				/// <summary>
				/// CDTimeId is the only field, so each instance serializes to at least the two
				/// bytes 0x08 0x00.
				/// </summary>
				public bool CDTimeIdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)574)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_ResetFlyState  {
				/// <summary>
				///    
				///实体ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int ObjId = default(int);
				/// <summary>
				///    
				///是否飞行状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
				public bool IsFlying = default(bool);
				/// <summary>
				///    
				///当前位置
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public float PosX = default(float);
				/// <summary>
				/// PosY is a fixed 32-bit float under tag 4, key (4 &lt;&lt; 3) | 5 = 0x25, so it
				/// always takes five bytes including the key.
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
				public float PosY = default(float);
				/// <summary>
				/// PosZ is tag 5, key 0x2D; in GC_ReconnectSyncData the tags for PosY and PosZ are
				/// swapped, so values must be copied by name, not by tag.
				/// </summary>
				[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
				public float PosZ = default(float);
				/// <summary>
				///    
				///当前方向
				/// </summary>
				[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
				public float FaceDir = default(float);
				/// <summary>
				/// All six fields in this class are forced, so an encoded instance carries every
				/// tag from 1 to 6.
				/// </summary>
				public bool ObjIdSpecified {
					get { return true; }
				}
				/// <summary>
				/// A false IsFlying is still sent as 0x10 0x00.
				/// </summary>
				public bool IsFlyingSpecified {
					get { return true; }
				}
				/// <summary>
				/// PosX is tag 3, key 0x1D, a fixed four-byte float.
				/// </summary>
				public bool PosXSpecified {
					get { return true; }
				}
				public bool PosYSpecified {
					get { return true; }
				}
				public bool PosZSpecified {
					get { return true; }
				}
				/// <summary>
				/// FaceDir is tag 6, key 0x35, a fixed four-byte float.
				/// </summary>
				public bool FaceDirSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)575)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_SetFlyLimit  {
				/// <summary>
				///    
				///是否限制促力
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public bool IsLimit = default(bool);
				/// <summary>
				/// IsLimit is always written, so false is sent explicitly rather than left out.
				/// </summary>
				public bool IsLimitSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)576)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_RequestAddItemToWarehouse  {
				/// <summary>
				///    
				///物品唯一ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public long ItemGuid = default(long);
				/// <summary>
				/// ItemGuid is a long varint under tag 1 and is written even when 0.
				/// </summary>
				public bool ItemGuidSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)577)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_AddWarehouseItem  {
				/// <summary>
				/// Each element is written as its own length-delimited tag 1 entry (key 0x0A); an
				/// empty list writes nothing, and on reading protobuf-net appends to the list the
				/// initializer created.
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = false)]
				public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> AddItemList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
				/// <summary>
				/// Equipment entries use tag 2, key 0x12, kept apart from the tag 1 item entries.
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> AddEquipList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
				/// <summary>
				///3    
				///当增加的时候，客户端要把这个唯一ID从临时仓库里面删除
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public long DeleteItemGuid = default(long);
				/// <summary>
				/// DeleteItemGuid is tag 3, key 0x18, and is always written.
				/// </summary>
				public bool DeleteItemGuidSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)578)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_RequestDeleteItemFromWarehouse  {
				/// <summary>
				///    
				///物品唯一ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public long ItemGuid = default(long);
				/// <summary>
				/// Same layout as CG_RequestAddItemToWarehouse: a single long under tag 1.
				/// </summary>
				public bool ItemGuidSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)579)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_DeleteWarehouseItem  {
				/// <summary>
				/// Tag 1 list of SMDComItem, identical in tag and type to the list in
				/// GC_AddWarehouseItem.
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = false)]
				public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> AddItemList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>();
				/// <summary>
				/// Tag 2 list of SMDEquipItem, matching GC_AddWarehouseItem.
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> AddEquipList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
				/// <summary>
				///3    
				///当删除的时候，客户端要把这个唯一ID加到临时仓库里面
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public long DeleteItemGuid = default(long);
				/// <summary>
				/// Tag 3 long, always written, with the same key 0x18 as GC_AddWarehouseItem.
				/// </summary>
				public bool DeleteItemGuidSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)580)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_TowerFirstTimeReward_Ask  {
				/// <summary>
				///    
				///爬塔Id
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int TowerId = default(int);
				/// <summary>
				/// TowerId uses tag 1 in both this class and GC_TowerFirstTimeReward_Ret, so both
				/// encode the same id to the same bytes.
				/// </summary>
				public bool TowerIdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)581)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_TowerFirstTimeReward_Ret  {
				/// <summary>
				///    
				///爬塔Id
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int TowerId = default(int);
				/// <summary>
				/// Always written, so a TowerId of 0 still arrives as an explicit field.
				/// </summary>
				public bool TowerIdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)582)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_StopProgressSkill  { 
          
			}
         
			[global::MessageAttribute((ushort)583)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_MoneyLimitMsg  {
				/// <summary>
				///    
				///0是绑定 1 是非绑定
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int Type = default(int);
				/// <summary>
				/// Type is written even when 0, so the reader always receives the value rather than
				/// an absent field.
				/// </summary>
				public bool TypeSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)584)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_OpenCSItemBox_Ret  {
				/// <summary>
				///  物品ID 集
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = false)]
				public System.Collections.Generic.List<int> ItemId = new System.Collections.Generic.List<int>();
				/// <summary>
				///  数量集
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public System.Collections.Generic.List<int> ItemCount = new System.Collections.Generic.List<int>();
				/// <summary>
				/// Exp is tag 3; the ItemId and ItemCount lists before it are independent repeated
				/// fields, and the class does not keep their lengths equal.
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public int Exp = default(int);
				/// <summary>
				/// Money is tag 4 and is read together with MoneyType under tag 5.
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
				public int Money = default(int);
				/// <summary>
				/// 0 绑钻 1 非绑钻
				/// </summary>
				[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
				public int MoneyType = default(int);
				/// <summary>
				/// Exp is always written.
				/// </summary>
				public bool ExpSpecified {
					get { return true; }
				}
				/// <summary>
				/// Money is always written, so 0 is sent as 0x20 0x00.
				/// </summary>
				public bool MoneySpecified {
					get { return true; }
				}
				/// <summary>
				/// MoneyType is tag 5, key 0x28, always written.
				/// </summary>
				public bool MoneyTypeSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)585)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_BuyCardPacket_Ask  {
				/// <summary>
				///  卡牌包Id
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int CardPacketId = default(int);
				/// <summary>
				/// CardPacketId is the only field and is always written under tag 1.
				/// </summary>
				public bool CardPacketIdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)586)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_BuyCardPacket_Ret  {
				/// <summary>
				///  卡牌ID 集
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = false)]
				public System.Collections.Generic.List<int> CardId = new System.Collections.Generic.List<int>();
				/// <summary>
				///  卡牌数量集
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public System.Collections.Generic.List<int> CardCount = new System.Collections.Generic.List<int>();
			}
         
			[global::MessageAttribute((ushort)587)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_StrengthenEquipQH_Ask  {
				/// <summary>
				///   Rule Type 装备栏位 
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int EquipComponent = default(int);
				/// <summary>
				/// EquipComponent is tag 1 here and tag 2 in GC_StrengthenEquipQH_Ret, so the same
				/// value has a different key in the two classes.
				/// </summary>
				public bool EquipComponentSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)588)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_StrengthenEquipQH_Ret  {
				/// <summary>
				/// 0 成功1 等级不足2 materials不足 3 钱不够
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int Result = default(int);
				/// <summary>
				///  装备部件
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
				public int EquipComponent = default(int);
				/// <summary>
				///  装备强化等级
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public int EquipLvl = default(int);
				/// <summary>
				///  装备强化进度
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
				public int EquipExp = default(int);
				/// <summary>
				/// A success Result of 0 is still sent as 0x08 0x00, so the field is never missing.
				/// </summary>
				public bool ResultSpecified {
					get { return true; }
				}
				/// <summary>
				/// EquipComponent is tag 2, key 0x10.
				/// </summary>
				public bool EquipComponentSpecified {
					get { return true; }
				}
				/// <summary>
				/// EquipLvl is tag 3, key 0x18.
				/// </summary>
				public bool EquipLvlSpecified {
					get { return true; }
				}
				/// <summary>
				/// EquipExp is tag 4, key 0x20.
				/// </summary>
				public bool EquipExpSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)589)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_FunctionPerpare_Ret  {
				/// <summary>
				///  准备状态是否成功
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public bool IsSuccess = default(bool);
				/// <summary>
				///  功能开启预备 ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public int FuncPerID = default(int);
				/// <summary>
				/// IsSuccess is always written, so false appears explicitly as 0x08 0x00.
				/// </summary>
				public bool IsSuccessSpecified {
					get { return true; }
				}
				/// <summary>
				/// FuncPerID is declared optional, but this getter forces it onto the wire even
				/// when IsSuccess is false.
				/// </summary>
				public bool FuncPerIDSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)590)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_OnDebuff  {
				/// <summary>
				///  是否改变移动状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = false)]
				public bool IsRoots = default(bool);
				/// <summary>
				///  是否改变沉默状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
				public bool IsSilence = default(bool);
				/// <summary>
				/// 动作状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = false)]
				public int AnimaState = default(int);
				/// <summary>
				/// AnimaId is tag 4, optional in its attribute, and has no XML comment of its own.
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = false)]
				public int AnimaId = default(int);
				/// <summary>
				/// Even with IsRequired false, all four flags and ids in this class are written
				/// unconditionally.
				/// </summary>
				public bool IsRootsSpecified {
					get { return true; }
				}
				public bool IsSilenceSpecified {
					get { return true; }
				}
				public bool AnimaStateSpecified {
					get { return true; }
				}
				/// <summary>
				/// AnimaId under tag 4 has key 0x20.
				/// </summary>
				public bool AnimaIdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)591)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_ReconnectCreateObj_Ask  {
				/// <summary>
				///  地图InstanceID
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int SceneId = default(int);
				/// <summary>
				/// SceneId is always written under tag 1.
				/// </summary>
				public bool SceneIdSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)592)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_RequestMarryTwice_Ask  { 
          
			}
         
			[global::MessageAttribute((ushort)593)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_RequestMarryTwice_Ret  { 
          
			}
         
			[global::MessageAttribute((ushort)594)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_MarrySuccess  {
				/// <summary>
				///  伴侣名字
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public string PartnerName = default(string);
				/// <summary>
				///  伴侣Guid
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
				public long PartnerGuid = default(long);
				/// <summary>
				///  伴侣门派
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public int PartnerMenPai = default(int);
				/// <summary>
				/// This is the first Specified getter here that does not return true: a null
				/// PartnerName is left off the wire, while any non-null string is written
				/// length-prefixed under tag 1, key 0x0A.
				/// </summary>
				public bool PartnerNameSpecified {
					get { return this.PartnerName != default(string); }
				}
				/// <summary>
				/// PartnerGuid is a long varint under tag 2 and is always written.
				/// </summary>
				public bool PartnerGuidSpecified {
					get { return true; }
				}
				/// <summary>
				/// PartnerMenPai is tag 3 and is always written.
				/// </summary>
				public bool PartnerMenPaiSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)595)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_DivorceSuccess  { 
          
			}
         
			[global::MessageAttribute((ushort)596)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_SyncTeamInfo  {
				/// <summary>
				///   队伍ID  没队伍算0
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int TeamId = default(int);
				/// <summary>
				///  队长Guid
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
				public long TeamLeader = default(long);
				/// <summary>
				/// 目标组队
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public int TargetId = default(int);
				/// <summary>
				///  最低等级
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
				public int MinLimit = default(int);
				/// <summary>
				///  最高等级
				/// </summary>
				[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
				public int MaxLimit = default(int);
				/// <summary>
				///  是否自动匹配
				/// </summary>
				[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
				public bool IsAutoMatch = default(bool);
				/// <summary>
				///  组队意向
				/// </summary>
				[global::ProtoBuf.ProtoMember(7, IsRequired = true)]
				public int TeamShipId = default(int);
				/// <summary>
				///   自己队伍状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(8, IsRequired = true)]
				public bool IsInTeamShip = default(bool);
				/// <summary>
				/// Each team member is written as a length-delimited entry under tag 9, key 0x4A.
				/// </summary>
				[global::ProtoBuf.ProtoMember(9, IsRequired = false)]
				public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> TeamMemberList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>();
				/// <summary>
				/// Applicants use the same element type as TeamMemberList and differ only by tag
				/// 10, key 0x52, so swapping the tags would swap the two lists.
				/// </summary>
				[global::ProtoBuf.ProtoMember(10, IsRequired = false)]
				public System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> ApplicantList = new System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>();
				/// <summary>
				/// TeamId is written even when 0.
				/// </summary>
				public bool TeamIdSpecified {
					get { return true; }
				}
				/// <summary>
				/// TeamLeader is a long under tag 2 and is always written.
				/// </summary>
				public bool TeamLeaderSpecified {
					get { return true; }
				}
				public bool TargetIdSpecified {
					get { return true; }
				}
				/// <summary>
				/// MinLimit and MaxLimit (tags 4 and 5) are written independently; the class does
				/// not check that MinLimit is no greater than MaxLimit.
				/// </summary>
				public bool MinLimitSpecified {
					get { return true; }
				}
				public bool MaxLimitSpecified {
					get { return true; }
				}
				/// <summary>
				/// IsAutoMatch is tag 6, key 0x30.
				/// </summary>
				public bool IsAutoMatchSpecified {
					get { return true; }
				}
				public bool TeamShipIdSpecified {
					get { return true; }
				}
				/// <summary>
				/// IsInTeamShip is tag 8, key 0x40.
				/// </summary>
				public bool IsInTeamShipSpecified {
					get { return true; }
				}

			}
         
			[global::MessageAttribute((ushort)597)]
			[global::ProtoBuf.ProtoContract()]
			public partial class GC_ReconnectSyncData  {
				/// <summary>
				///    
				///是否死亡
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public bool IsDie = default(bool);
				/// <summary>
				///    
				///乘坐坐骑GUID
				/// </summary>
				[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
				public int MountId = default(int);
				/// <summary>
				///    
				///当前位置
				/// </summary>
				[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
				public float PosX = default(float);
				/// <summary>
				/// PosZ is tag 4 here, while in GC_ResetFlyState PosZ is tag 5; tags are per class.
				/// </summary>
				[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
				public float PosZ = default(float);
				/// <summary>
				/// PosY is tag 5 here, key 0x2D.
				/// </summary>
				[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
				public float PosY = default(float);
				/// <summary>
				///    
				///当前方向
				/// </summary>
				[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
				public float FaceDir = default(float);
				/// <summary>
				///    
				///是否飞行状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(7, IsRequired = true)]
				public bool IsFlying = default(bool);
				/// <summary>
				///    
				///当前Hp
				/// </summary>
				[global::ProtoBuf.ProtoMember(8, IsRequired = true)]
				public long Hp = default(long);
				/// <summary>
				///9    
				///是否正在移动状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(9, IsRequired = false)]
				public bool isMoving = default(bool);
				/// <summary>
				/// 10   是否死亡状态
				/// </summary>
				[global::ProtoBuf.ProtoMember(10, IsRequired = false)]
				public bool isBloodAwake = default(bool);
				/// <summary>
				/// MissionData has no initializer, so it starts null and is written only once it
				/// has been assigned.
				/// </summary>
				[global::ProtoBuf.ProtoMember(11, IsRequired = true)]
				public GC_DispatchEventList.GC_SearchFriend_Ret.SMDMission MissionData;
				/// <summary>
				/// IsDie is always written, so false arrives as 0x08 0x00.
				/// </summary>
				public bool IsDieSpecified {
					get { return true; }
				}
				public bool MountIdSpecified {
					get { return true; }
				}
				public bool PosXSpecified {
					get { return true; }
				}
				public bool PosZSpecified {
					get { return true; }
				}
				public bool PosYSpecified {
					get { return true; }
				}
				public bool FaceDirSpecified {
					get { return true; }
				}
				public bool IsFlyingSpecified {
					get { return true; }
				}
				/// <summary>
				/// Hp is a long varint under tag 8, key 0x40.
				/// </summary>
				public bool HpSpecified {
					get { return true; }
				}
				/// <summary>
				/// isMoving is tag 9, key 0x48, forced even though its attribute marks it optional.
				/// </summary>
				public bool isMovingSpecified {
					get { return true; }
				}
				/// <summary>
				/// isBloodAwake is tag 10, key 0x50, also forced.
				/// </summary>
				public bool isBloodAwakeSpecified {
					get { return true; }
				}
				/// <summary>
				/// This getter returns false while MissionData is null, so the tag 11 nested
				/// message is left out rather than written empty.
				/// </summary>
				public bool MissionDataSpecified {
					get { return this.MissionData != null; }
				}

			}
         
			[global::MessageAttribute((ushort)598)]
			[global::ProtoBuf.ProtoContract()]
			public partial class CG_ChangeSceneMirror  {
				/// <summary>
				///    
				///地图ID
				/// </summary>
				[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
				public int SceneInstId = default(int);
				/// <summary>
				/// SceneInstId is the only field and is always written under tag 1.
				/// </summary>
				public bool SceneInstIdSpecified {
					get { return true; }
				}

			}
		}
	}
}
#pragma warning restore 1591
