/*
 * Declares protobuf-net message classes nested in GC_DispatchEventList. Each carries a
 * ProtoContract and a MessageAttribute, numbered 149 through 184, one per class with no repeats.
 * The classes hold no logic: public fields tagged with ProtoMember numbers, bool getters named
 * after those fields, and empty constructors. protobuf-net turns the fields into tagged wire
 * values by those numbers, and List fields become repeated fields. ShopGoodsInfo is also the
 * element type of GC_RetShopGoods.GoodsList. Most classes come in _Ask/_Ret pairs that share field
 * names, though not always the same tag numbers.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using ProtoBuf;

namespace Shark 
{
    public partial class GC_DispatchEventList 
    {
	    public partial class GC_DeleteTmpSkill { 

		public GC_DeleteTmpSkill () { 

		}
	    }
	    /// <summary>
	    /// Has no fields, so protobuf-net writes it as zero bytes. Only its type and
	    /// MessageAttribute number set it apart from other messages.
	    /// </summary>
	    [MessageAttribute(149), ProtoContract()]
	    public class CG_RealmPromote_Ask { 

		/// <summary>
		/// protobuf-net creates instances through a parameterless constructor when deserializing,
		/// so every class here declares one, even though each is empty.
		/// </summary>
		public CG_RealmPromote_Ask () { 

		}
	    }
	    [MessageAttribute(150), ProtoContract()]
	    public class GC_RealmPromote_Ret { 
		/// <summary>
		/// IsRequired = true makes protobuf-net write this tag even when result is 0, a default it
		/// would otherwise leave out. A result of 0 is therefore sent as an explicit field, not
		/// omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int result;

		public bool resultSpecified { get { return result != null; } }


		public GC_RealmPromote_Ret () { 

		}
	    }
	    [MessageAttribute(151), ProtoContract()]
	    public class GC_UpdateRealmData { 
		/// <summary>
		/// Tags 1 to 4 are independent int varints. For example, exp = 5 costs one tag byte plus
		/// one value byte. A negative int costs ten value bytes, because int32 negatives are
		/// sign-extended to 64 bits before varint encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int bigLevel;

		public bool bigLevelSpecified { get { return bigLevel != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int smallLevel;

		public bool smallLevelSpecified { get { return smallLevel != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int exp;

		public bool expSpecified { get { return exp != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int addExp;

		public bool addExpSpecified { get { return addExp != null; } }


		public GC_UpdateRealmData () { 

		}
	    }
	    [MessageAttribute(152), ProtoContract()]
	    public class GC_OptResult { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int nResult;

		public bool nResultSpecified { get { return nResult != null; } }


		public GC_OptResult () { 

		}
	    }
	    [MessageAttribute(153), ProtoContract()]
	    public class CG_FlySpeedUp { 
		/// <summary>
		/// A bool goes on the wire as a varint 0 or 1. With IsRequired = true, false is sent as an
		/// explicit 0 instead of being dropped.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public bool IsSpeedUp;

		public bool IsSpeedUpSpecified { get { return IsSpeedUp != null; } }


		public CG_FlySpeedUp () { 

		}
	    }
	    [MessageAttribute(154), ProtoContract()]
	    public class GC_FlySpeedUpRet { 
		/// <summary>
		/// Tag numbers are scoped per class. Tag 1 here is an int while tag 1 in CG_FlySpeedUp is a
		/// bool, and the two never clash. IsSpeedUp moves to tag 2 in this class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int ObjId;

		public bool ObjIdSpecified { get { return ObjId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public bool IsSpeedUp;

		public bool IsSpeedUpSpecified { get { return IsSpeedUp != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int WingPow;

		public bool WingPowSpecified { get { return WingPow != null; } }


		public GC_FlySpeedUpRet () { 

		}
	    }
	    [MessageAttribute(155), ProtoContract()]
	    public class CG_RequestShopGoods { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int ShopId;

		public bool ShopIdSpecified { get { return ShopId != null; } }


		public CG_RequestShopGoods () { 

		}
	    }
	    /// <summary>
	    /// Besides standing alone, this class is the element type of GC_RetShopGoods.GoodsList.
	    /// There each item is written as a length-delimited submessage under the outer tag 1.
	    /// </summary>
	    [MessageAttribute(156), ProtoContract()]
	    public class ShopGoodsInfo { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int GoodsId;

		public bool GoodsIdSpecified { get { return GoodsId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int ItemId;

		public bool ItemIdSpecified { get { return ItemId != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int Count;

		public bool CountSpecified { get { return Count != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int Price;

		public bool PriceSpecified { get { return Price != null; } }

		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int MoneyType;

		public bool MoneyTypeSpecified { get { return MoneyType != null; } }

		/// <summary>
		/// Tags 6 to 10 use IsRequired = false, so protobuf-net skips them when they hold 0. For
		/// example, a Discount of 0 is never written and the reader keeps its default 0, so zero
		/// and absent read the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false)]
		public int VipLvl;

		public bool VipLvlSpecified { get { return VipLvl != null; } }

		[global::ProtoBuf.ProtoMember(7, IsRequired = false)]
		public int Discount;

		public bool DiscountSpecified { get { return Discount != null; } }

		[global::ProtoBuf.ProtoMember(8, IsRequired = false)]
		public int Price2;

		public bool Price2Specified { get { return Price2 != null; } }

		[global::ProtoBuf.ProtoMember(9, IsRequired = false)]
		public int MoneyType2;

		public bool MoneyType2Specified { get { return MoneyType2 != null; } }

		[global::ProtoBuf.ProtoMember(10, IsRequired = false)]
		public int VipVisible;

		public bool VipVisibleSpecified { get { return VipVisible != null; } }


		public ShopGoodsInfo () { 

		}
	    }
	    [MessageAttribute(157), ProtoContract()]
	    public class GC_RetShopGoods { 
		/// <summary>
		/// A repeated field with no IsRequired, so an empty list writes nothing. The initializer
		/// keeps GoodsList non-null on new instances. Deserializing into an existing instance
		/// appends decoded items to this list rather than replacing it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1)]
		public List<GC_DispatchEventList.ShopGoodsInfo> GoodsList = new List<GC_DispatchEventList.ShopGoodsInfo>();
		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int RefreshTimeType;

		public bool RefreshTimeTypeSpecified { get { return RefreshTimeType != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int RefreshTime;

		public bool RefreshTimeSpecified { get { return RefreshTime != null; } }

		/// <summary>
		/// A bool with IsRequired = true, so a false value is still sent as an explicit 0 under tag
		/// 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public bool CanRefreshByHand;

		public bool CanRefreshByHandSpecified { get { return CanRefreshByHand != null; } }

		/// <summary>
		/// HandRefreshMoneyNum and HandRefreshMoneyType are separate required ints at tags 5 and 6.
		/// Nothing in the class ties one to the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int HandRefreshMoneyNum;

		public bool HandRefreshMoneyNumSpecified { get { return HandRefreshMoneyNum != null; } }

		[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
		public int HandRefreshMoneyType;

		public bool HandRefreshMoneyTypeSpecified { get { return HandRefreshMoneyType != null; } }


		public GC_RetShopGoods () { 

		}
	    }
	    [MessageAttribute(158), ProtoContract()]
	    public class CG_ShopRefresh_Ask { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int ShopTypeId;

		public bool ShopTypeIdSpecified { get { return ShopTypeId != null; } }


		public CG_ShopRefresh_Ask () { 

		}
	    }
	    [MessageAttribute(159), ProtoContract()]
	    public class GC_ShopRefresh_Ret { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int Result;

		public bool ResultSpecified { get { return Result != null; } }


		public GC_ShopRefresh_Ret () { 

		}
	    }
	    [MessageAttribute(160), ProtoContract()]
	    public class CG_ShopBuy_Ask { 
		/// <summary>
		/// All four ints are required, so each is written even at 0. moneyType and baseMoneyType
		/// travel as unrelated tags 3 and 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int shopItemId;

		public bool shopItemIdSpecified { get { return shopItemId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int shopItemNum;

		public bool shopItemNumSpecified { get { return shopItemNum != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int moneyType;

		public bool moneyTypeSpecified { get { return moneyType != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int baseMoneyType;

		public bool baseMoneyTypeSpecified { get { return baseMoneyType != null; } }


		public CG_ShopBuy_Ask () { 

		}
	    }
	    /// <summary>
	    /// Holds both a bool Succ at tag 1 and an int shopBuyResult at tag 4. They are separate
	    /// fields, and this class does not keep them consistent with each other.
	    /// </summary>
	    [MessageAttribute(161), ProtoContract()]
	    public class GC_ShopBuy_Ret { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public bool Succ;

		public bool SuccSpecified { get { return Succ != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int shopItemid;

		public bool shopItemidSpecified { get { return shopItemid != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int shopItemLimitNum;

		public bool shopItemLimitNumSpecified { get { return shopItemLimitNum != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int shopBuyResult;

		public bool shopBuyResultSpecified { get { return shopBuyResult != null; } }


		public GC_ShopBuy_Ret () { 

		}
	    }
	    [MessageAttribute(162), ProtoContract()]
	    public class CG_ShopSell_Ask { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int Type;

		public bool TypeSpecified { get { return Type != null; } }

		/// <summary>
		/// ItemGuids and ItemNums are separate repeated fields, written unpacked by default, so
		/// each element carries its own tag. For example, ItemNums = [1, 2] encodes as bytes 18 01
		/// 18 02. Nothing here checks that the two lists have equal lengths; any pairing by index
		/// rests on the code that fills them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2)]
		public List<long> ItemGuids = new List<long>();
		[global::ProtoBuf.ProtoMember(3)]
		public List<int> ItemNums = new List<int>();

		public CG_ShopSell_Ask () { 

		}
	    }
	    [MessageAttribute(163), ProtoContract()]
	    public class GC_ShopSell_Ret { 
		/// <summary>
		/// The only field, and it is optional. When sucessed is false protobuf-net writes nothing,
		/// the body is empty, and the reader sees false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false)]
		public bool sucessed;

		public bool sucessedSpecified { get { return sucessed != null; } }


		public GC_ShopSell_Ret () { 

		}
	    }
	    [MessageAttribute(164), ProtoContract()]
	    public class CG_MoneyChangeToActive_Ask { 
		/// <summary>
		/// Three required ints at tags 1 to 3, each written even when 0. The field names are used
		/// as declared, including ToChangeMoneyTYpe.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int BaseMoneyType;

		public bool BaseMoneyTypeSpecified { get { return BaseMoneyType != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int ToChangeMoneyTYpe;

		public bool ToChangeMoneyTYpeSpecified { get { return ToChangeMoneyTYpe != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int ChangeNum;

		public bool ChangeNumSpecified { get { return ChangeNum != null; } }


		public CG_MoneyChangeToActive_Ask () { 

		}
	    }
	    [MessageAttribute(165), ProtoContract()]
	    public class GC_MoneyChangeToActive_Ret { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public bool Succ;

		public bool SuccSpecified { get { return Succ != null; } }


		public GC_MoneyChangeToActive_Ret () { 

		}
	    }
	    [MessageAttribute(166), ProtoContract()]
	    public class GC_RefreshSkillList { 
		/// <summary>
		/// The element type is nested inside GC_SearchFriend_Ret, so any change to that class's
		/// contract changes this message's wire form as well.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1)]
		public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSkill> OwnSkills = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSkill>();
		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int MenPaiId;

		public bool MenPaiIdSpecified { get { return MenPaiId != null; } }


		public GC_RefreshSkillList () { 

		}
	    }
	    [MessageAttribute(167), ProtoContract()]
	    public class CG_TRANSMIT { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int transmitId;

		public bool transmitIdSpecified { get { return transmitId != null; } }


		public CG_TRANSMIT () { 

		}
	    }
	    [MessageAttribute(168), ProtoContract()]
	    public class GC_TRANSMIT { 
		/// <summary>
		/// protobuf-net writes floats as fixed 4-byte values (wire type 5). Each coordinate
		/// therefore costs five bytes with its tag, whatever its value. Declaration order (posX,
		/// posZ, faceDir, posY) does not affect the wire; only the tag numbers do, so renumbering
		/// breaks exchange with code built on the old numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public float posX;

		public bool posXSpecified { get { return posX != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public float posZ;

		public bool posZSpecified { get { return posZ != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public float faceDir;

		public bool faceDirSpecified { get { return faceDir != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public float posY;

		public bool posYSpecified { get { return posY != null; } }


		public GC_TRANSMIT () { 

		}
	    }
	    [MessageAttribute(169), ProtoContract()]
	    public class GC_ChangeFaceDir { 
		/// <summary>
		/// ObjId is an int varint at tag 1 and faceDir a fixed 4-byte float at tag 2, the same
		/// encoding as faceDir in GC_TRANSMIT, though there it sits at tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int ObjId;

		public bool ObjIdSpecified { get { return ObjId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public float faceDir;

		public bool faceDirSpecified { get { return faceDir != null; } }


		public GC_ChangeFaceDir () { 

		}
	    }
	    [MessageAttribute(170), ProtoContract()]
	    public class CG_UpgradeCuitibyItem_Ask { 
		/// <summary>
		/// countMoney sits at tag 1 here but at tag 2 in CG_UpgradeCuiBodySmelt_Ask and
		/// CG_UpgradeCuiBodySmeltElement_Ask. Code shared between these classes must go by field,
		/// not by tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int countMoney;

		public bool countMoneySpecified { get { return countMoney != null; } }


		public CG_UpgradeCuitibyItem_Ask () { 

		}
	    }
	    [MessageAttribute(171), ProtoContract()]
	    public class GC_UpgaradeCuitibyItem_Ret { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int cuitiLv;

		public bool cuitiLvSpecified { get { return cuitiLv != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int getExp;

		public bool getExpSpecified { get { return getExp != null; } }

		/// <summary>
		/// cuiDouble, cuiThree and cuiFive take tags 3, 4 and 5 as ints here and in both body-smelt
		/// _Ret classes, so all three classes share that part of their layout.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int cuiDouble;

		public bool cuiDoubleSpecified { get { return cuiDouble != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int cuiThree;

		public bool cuiThreeSpecified { get { return cuiThree != null; } }

		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int cuiFive;

		public bool cuiFiveSpecified { get { return cuiFive != null; } }


		public GC_UpgaradeCuitibyItem_Ret () { 

		}
	    }
	    [MessageAttribute(172), ProtoContract()]
	    public class CG_UpgradeCuitiQuenchLevel_Ask { 
		/// <summary>
		/// The ask and its _Ret both put cuitiLv at tag 1. The _Ret adds cuitiExp at tag 2 and a
		/// bool succ at tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int cuitiLv;

		public bool cuitiLvSpecified { get { return cuitiLv != null; } }


		public CG_UpgradeCuitiQuenchLevel_Ask () { 

		}
	    }
	    [MessageAttribute(173), ProtoContract()]
	    public class GC_UpgradeCuitiQuenchLevel_Ret { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int cuitiLv;

		public bool cuitiLvSpecified { get { return cuitiLv != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int cuitiExp;

		public bool cuitiExpSpecified { get { return cuitiExp != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public bool succ;

		public bool succSpecified { get { return succ != null; } }


		public GC_UpgradeCuitiQuenchLevel_Ret () { 

		}
	    }
	    [MessageAttribute(174), ProtoContract()]
	    public class CG_UpgradeCuiBodySmelt_Ask { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int bodySmeltLvl;

		public bool bodySmeltLvlSpecified { get { return bodySmeltLvl != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int countMoney;

		public bool countMoneySpecified { get { return countMoney != null; } }


		public CG_UpgradeCuiBodySmelt_Ask () { 

		}
	    }
	    [MessageAttribute(175), ProtoContract()]
	    public class GC_UpgradeCuiBodySmelt_Ret { 
		/// <summary>
		/// Level and exp take tags 1 and 2, the shared cuiDouble/cuiThree/cuiFive group takes tags
		/// 3 to 5, and a bool succ closes at tag 6. GC_UpgradeCuiBodySmeltElement_Ret repeats this
		/// shape with its own field names.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int bodySmeltLvl;

		public bool bodySmeltLvlSpecified { get { return bodySmeltLvl != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int bodySmeltExp;

		public bool bodySmeltExpSpecified { get { return bodySmeltExp != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int cuiDouble;

		public bool cuiDoubleSpecified { get { return cuiDouble != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int cuiThree;

		public bool cuiThreeSpecified { get { return cuiThree != null; } }

		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int cuiFive;

		public bool cuiFiveSpecified { get { return cuiFive != null; } }

		[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
		public bool succ;

		public bool succSpecified { get { return succ != null; } }


		public GC_UpgradeCuiBodySmelt_Ret () { 

		}
	    }
	    [MessageAttribute(176), ProtoContract()]
	    public class CG_UpgradeCuiBodySmeltElement_Ask { 
		/// <summary>
		/// Same two-tag layout as CG_UpgradeCuiBodySmelt_Ask: a level at tag 1 and countMoney at
		/// tag 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int bodySmeltElementLvl;

		public bool bodySmeltElementLvlSpecified { get { return bodySmeltElementLvl != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int countMoney;

		public bool countMoneySpecified { get { return countMoney != null; } }


		public CG_UpgradeCuiBodySmeltElement_Ask () { 

		}
	    }
	    [MessageAttribute(177), ProtoContract()]
	    public class GC_UpgradeCuiBodySmeltElement_Ret { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int bodySmeltElementLvl;

		public bool bodySmeltElementLvlSpecified { get { return bodySmeltElementLvl != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int bodySmeltElementExp;

		public bool bodySmeltElementExpSpecified { get { return bodySmeltElementExp != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int cuiDouble;

		public bool cuiDoubleSpecified { get { return cuiDouble != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int cuiThree;

		public bool cuiThreeSpecified { get { return cuiThree != null; } }

		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int cuiFive;

		public bool cuiFiveSpecified { get { return cuiFive != null; } }

		[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
		public bool succ;

		public bool succSpecified { get { return succ != null; } }


		public GC_UpgradeCuiBodySmeltElement_Ret () { 

		}
	    }
	    [MessageAttribute(178), ProtoContract()]
	    public class CG_WingPractise_Ask { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int type;

		public bool typeSpecified { get { return type != null; } }


		public CG_WingPractise_Ask () { 

		}
	    }
	    [MessageAttribute(179), ProtoContract()]
	    public class GC_WingPractise_Ret { 
		/// <summary>
		/// type at tag 1 mirrors the single field of CG_WingPractise_Ask. The remaining five ints
		/// at tags 2 to 6 are all required, so each is sent even when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int type;

		public bool typeSpecified { get { return type != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int result;

		public bool resultSpecified { get { return result != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int wingBigLevel;

		public bool wingBigLevelSpecified { get { return wingBigLevel != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int wingSmallLevel;

		public bool wingSmallLevelSpecified { get { return wingSmallLevel != null; } }

		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int exp;

		public bool expSpecified { get { return exp != null; } }

		[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
		public int addedExp;

		public bool addedExpSpecified { get { return addedExp != null; } }


		public GC_WingPractise_Ret () { 

		}
	    }
	    [MessageAttribute(180), ProtoContract()]
	    public class CG_WingChange_Ask { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int wingId;

		public bool wingIdSpecified { get { return wingId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int type;

		public bool typeSpecified { get { return type != null; } }

		/// <summary>
		/// A ulong varint. CG_ShopSell_Ask stores its guids as long, but int64 and uint64 share the
		/// same 64-bit varint encoding, so the bits survive between the two types.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public ulong ItemGuid;

		public bool ItemGuidSpecified { get { return ItemGuid != null; } }


		public CG_WingChange_Ask () { 

		}
	    }
	    [MessageAttribute(181), ProtoContract()]
	    public class GC_WingChange_Ret { 
		/// <summary>
		/// wingId, result and type are required ints at tags 1 to 3. wingId and type also appear in
		/// CG_WingChange_Ask, there at tags 1 and 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int wingId;

		public bool wingIdSpecified { get { return wingId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int result;

		public bool resultSpecified { get { return result != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int type;

		public bool typeSpecified { get { return type != null; } }


		public GC_WingChange_Ret () { 

		}
	    }
	    [MessageAttribute(182), ProtoContract()]
	    public class CG_DiamondQuickCompound_Ask { 
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int targetDiamondId;

		public bool targetDiamondIdSpecified { get { return targetDiamondId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int targetDiamondAmount;

		public bool targetDiamondAmountSpecified { get { return targetDiamondAmount != null; } }

		/// <summary>
		/// sourceDiamodIds, sourceDiamodAmounts, shopDiamodIds and shopDiamodAmounts are four
		/// independent repeated fields (tags 3, 4, 6, 7), interleaved with the required ints at
		/// tags 5, 8 and 9. Empty lists write nothing, and no length match between id and amount
		/// lists is checked here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3)]
		public List<int> sourceDiamodIds = new List<int>();
		[global::ProtoBuf.ProtoMember(4)]
		public List<int> sourceDiamodAmounts = new List<int>();
		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int posit;

		public bool positSpecified { get { return posit != null; } }

		[global::ProtoBuf.ProtoMember(6)]
		public List<int> shopDiamodIds = new List<int>();
		[global::ProtoBuf.ProtoMember(7)]
		public List<int> shopDiamodAmounts = new List<int>();
		[global::ProtoBuf.ProtoMember(8, IsRequired = true)]
		public int equipPoint;

		public bool equipPointSpecified { get { return equipPoint != null; } }

		[global::ProtoBuf.ProtoMember(9, IsRequired = true)]
		public int slotIndex;

		public bool slotIndexSpecified { get { return slotIndex != null; } }


		public CG_DiamondQuickCompound_Ask () { 

		}
	    }
	    [MessageAttribute(183), ProtoContract()]
	    public class GC_DiamondQuickCompound_Ret { 
		/// <summary>
		/// Echoes targetDiamondId, targetDiamondAmount, posit, equipPoint and slotIndex from the
		/// ask. They sit at tags 2, 3, 4, 5 and 6 here, against 1, 2, 5, 8 and 9 there, so bytes
		/// from one class cannot be read as the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int result;

		public bool resultSpecified { get { return result != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int targetDiamondId;

		public bool targetDiamondIdSpecified { get { return targetDiamondId != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int targetDiamondAmount;

		public bool targetDiamondAmountSpecified { get { return targetDiamondAmount != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int posit;

		public bool positSpecified { get { return posit != null; } }

		[global::ProtoBuf.ProtoMember(5, IsRequired = true)]
		public int equipPoint;

		public bool equipPointSpecified { get { return equipPoint != null; } }

		[global::ProtoBuf.ProtoMember(6, IsRequired = true)]
		public int slotIndex;

		public bool slotIndexSpecified { get { return slotIndex != null; } }


		public GC_DiamondQuickCompound_Ret () { 

		}
	    }
	    [MessageAttribute(184), ProtoContract()]
	    public class CG_DiamondNormalCompound_Ask { 
		/// <summary>
		/// Unlike the quick-compound ask, this class carries a single source id and amount as
		/// required ints at tags 3 and 4 instead of lists. A source amount of 0 is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true)]
		public int targetDiamondId;

		public bool targetDiamondIdSpecified { get { return targetDiamondId != null; } }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true)]
		public int targetDiamondAmount;

		public bool targetDiamondAmountSpecified { get { return targetDiamondAmount != null; } }

		[global::ProtoBuf.ProtoMember(3, IsRequired = true)]
		public int sourceDiamodId;

		public bool sourceDiamodIdSpecified { get { return sourceDiamodId != null; } }

		[global::ProtoBuf.ProtoMember(4, IsRequired = true)]
		public int sourceDiamodAmount;

		public bool sourceDiamodAmountSpecified { get { return sourceDiamodAmount != null; } }


		public CG_DiamondNormalCompound_Ask () { 

		}
	    }
	}
}
