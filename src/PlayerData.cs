/*
 * Keeps the local player's client-side state: skills, bags and equipment, currencies, guild and
 * marriage details, copy-scene progress, shop and ranking caches, and the data objects of many
 * game features. Most of it is plain get/set properties that other code fills from server messages
 * and reads for the UI. The constructor runs CleanUp, which allocates the containers and feature
 * objects and writes the defaults, so the lists that later setters Clear and refill exist from the
 * start. The methods rebuild the sect skill list from config tables, merge partial server messages
 * into existing objects, keep the suit stone table and shen tong ids, and work out the extra
 * experience rate. The nested MONEY class stores one balance per currency type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Games.LogicObj;
using Games.Mission;
using Games.Fellow;
using Shark;
using Games.Pet;
using static Shark.GC_DispatchEventList;
using Games.Scene;
using Games.Blood;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.Chat;
using Games.ImpactModle;

public class PlayerData
{
   /// <summary>
   /// Hands all setup to CleanUp, so a new instance starts from the same defaults that a later
   /// reset restores. Some fields with initializers are not touched by CleanUp, such as the scene
   /// ids, CoolDownData, the mail list and the festival shop lists. They get their values before
   /// CleanUp runs and keep them across resets.
   /// </summary>
   public PlayerData()
   {
      CleanUp();
   }

   private long m_LoverGUID = -1;

   private long m_nHpDrugGUID = -1;

   private long m_nMpDrugGUID = -1;

   /// <summary>
   /// UpdateMenPaiSkills rebuilds this list. It holds either the transformation's skill ids or the
   /// sect's skill ids after change-job substitution, depending on whether BianShenId is positive.
   /// </summary>
   private List<int> m_MenPaiSkills;

   /// <summary>
   /// CleanUp allocates this as a fixed array of 50 slots. CleanUpOwnSkillInfo resets the slots in
   /// place, so code holding the array keeps seeing the same object until the next CleanUp or a
   /// call to the OwnSkillInfo setter.
   /// </summary>
   private OwnSkillData[] m_OwnSkillInfo;

   private Dictionary<int, OwnSkillData> m_TmpSkillInfo;

   private List<int> m_PassiveSkillList;

   private List<int> m_CopySceneParam;

   private float m_nSkillPublicTime;

   private bool m_bIsCanPKLegal;

   private int m_nPkModle;

   private int m_nStealthLev;


   private int m_nVipCost;

   /// <summary>
   /// Both scene ids start at -1 from their initializers and change only through SetSceneId.
   /// CleanUp does not reset them, so they still hold the last scene after a reset.
   /// </summary>
   private int m_nCurSceneClassId = -1;
   private int m_nCurSceneInstId = -1;
   /// <summary>
   /// CleanUp never reassigns this public field, so cooldown state outlives a reset of the rest of
   /// the player data.
   /// </summary>
   public CCoolDownData CoolDownData = new CCoolDownData();
   public bool WorldCupShopRedPoint = true;

   /// <summary>
   /// CleanUp seeds this with a single entry for impact 11100 instead of leaving it empty.
   /// IsHaveTianQianBuff scans it.
   /// </summary>
   private List<ClientImpactInfo> m_ClientImpactInfo;

   private BaseAttr m_MainPlayerBaseAttr;

   private PlayerEnterSceneCache m_EnterSceneCache;

   /// <summary>
   /// CleanUp creates this with TotalBagSize slots after zeroing the unlock count, so a fresh
   /// backpack has 135 slots. Changing BagSizeYBUnlock later does not resize this container
   /// anywhere in this class.
   /// </summary>
   private CItemContainer m_oBackPack;

   /// <summary>
   /// Temporary container. CleanUp recreates it with 20 slots.
   /// </summary>
   private CItemContainer m_oTmpBackPack;

   /// <summary>
   /// Count of extra bag slots on top of the fixed 135 that TotalBagSize adds. It is written
   /// through BagSizeYBUnlock and zeroed by CleanUp.
   /// </summary>
   private int m_oBagSizeYBUnLocked;

   private int m_nWarehouseSizeUnLocked;

   /// <summary>
   /// Equipment container. CleanUp recreates it with 8 slots.
   /// </summary>
   private CItemContainer m_oEquipPack;

   private WarehouseData m_WarehouseData;

   private TreasureWarehouseData m_TreasureWarehouseData;

   /// <summary>
   /// The item whose tip is shown. The TipItem setter and SetTipItemNoPop both write this same
   /// field, and CleanUp sets it to null.
   /// </summary>
   private CItem m_TipItem;

   private object m_TipAuctionItem;
   private ShowItem m_OtherEquip;

   private UIItemCtrl m_ItemCtrl;

   private CItem m_PopItem;

   private bool m_IsShowGetPath;

   private bool m_TipIsRight;

   private bool m_FriendTip;

   private int m_WarehouseIndex;

   private SMDShenShouItem m_TipShenShouEquipItem;

   private ShenShouItemCtrl m_ShenShouEquipItemCtrl;

   private SMDBenYuanItemUnit m_TipBenYuanItem;

   private SMDXingZhangItemUnit m_TipXingZhangItem;

   private XingZhangItemCtrl m_XingZhangItemCtrl;

   private BenYuanItemCtrl m_BenYuanItemCtrl;

   private SMDJieYuanItemUnit m_TipJieYuanItem;

   /// <summary>
   /// This public field is also read and written by the JieYuanItemCtrl property, so both paths
   /// share one value. CleanUp sets it to null.
   /// </summary>
   public JieYuanItemCtrl m_JieYuanItenCtrl;

   #region 新版星环

   private XingZhangData m_XingZhangData;

   private SMDXingZhangItemUnit m_XingZhangItemUnit;

   private SMDXingZhangSeasonEquipData m_XingZhangSeasonEquipData;

   #endregion

   private Vector3 m_ChatUrlPosition;

   public int m_MountId; //坐骑

   private FellowContainer m_FellowContainer;

   private bool m_FellowPlayerEffect;

   private int m_FellowSkillCDTime;
   // 货币
   public MONEY m_Money;

   private int m_ModelVisualID;

   private int m_StaminaCountDown;

   private float m_fHpItemCDTime;

   private float m_fMpItemCDTime;

   private int m_nCJGSweepCDTime;

   private int m_nCopyeSceneSweepCDTime;

   private float m_fCopySceneChange;

   private List<MissionPriority> m_MissionSortList;

   private int m_ServerFlags;

   private RoleAttrData m_AttrData;

   private bool m_IsShowMonthMultipleTip;

   public bool IsOpenSignInReward;
   public bool IsOpenOldLoginReward;
   private int m_DimensionId;

   private MiniMapData m_miniMapData;
   
   private CardGameData m_cardGameData;

   /// <summary>
   /// Read-only. Only CleanUp replaces this object, and it calls the new object's CleanUp right
   /// away.
   /// </summary>
   public XingZhangData XingZhangData
   {
      get { return m_XingZhangData; }
   }

   private SMDXingZhangItemUnit XingZhangItemUnit
   {
      get { return m_XingZhangItemUnit; }
   }

   private SMDXingZhangSeasonEquipData XingZhangSeasonEquipData
   {
      get { return m_XingZhangSeasonEquipData; }
   }

   /// <summary>
   /// Read-only. CleanUp creates it as its final step.
   /// </summary>
   public StarSkyData StarSkyData
   {
      get { return m_StarSkyData; }
   }

   public SMDTeZhiItem TeZhiItem
   {
      get { return m_TeZhiItem; }
      set { m_TeZhiItem = value; }
   }

   public TeZhiItemCtrl TeZhiItemCtrl
   {
      get { return m_TeZhiItemCtrl; }
      set { m_TeZhiItemCtrl = value; }
   }

   public XingHunData XingHunData
   {
      get { return m_XingHunData; }
   }

   public OtherWorldData OtherWorldData
   {
      get { return m_OtherWorldData; }
   }

   public FuLiDaTingData FuLiDaTing
   {
      get { return m_FuLiDaTingData; }
   }

   public ChatInfo CacheChatInfo
   {
      get { return m_CacheChatInfo; }
      set { m_CacheChatInfo = value; }
   }

   public WorldCupData WorldCupData
   {
      get { return m_WorldCupData; }
   }

   public LadderData LadderMatchData
   {
      get { return m_LadderMatchData; }
   }

   public SMDLadderData LadderData
   {
      get { return m_LadderData; }
      set { m_LadderData = value; }
   }

   public bool IsGoToShop
   {
      get { return m_IsGoToShop; }
      set { m_IsGoToShop = value; }
   }

   public ActivityAvatarData ActivityAvatarData
   {
      get { return m_ActivityAvatarData; }
   }

   public EquipGhostData EquipGhostData
   {
      get { return m_EquipGhostData; }
   }

   public BenYuanData BenYuanData
   {
      get { return m_BenYuanData; }
   }

   public LingBaoData LingBaoData
   {
      get { return m_LingBaoData; }
   }

   public JieYuanData JieYuanData
   {
      get { return m_JieYuanData; }
   }

   public ChiJiData ChiJiData
   {
      get { return m_ChiJiData; }
   }

   public PeiShiDatacs PeiShiData
   {
      get { return m_PeiShiData; }
   }

   public JieSoulStoneData JieSoulStoneData
   {
      get { return m_JieSoulStoneData; }
      set { m_JieSoulStoneData = value; }
   }

   public GC_YunGou_Ret CacheYunGouData
   {
      get { return m_CacheYunGouData; }
      set { m_CacheYunGouData = value; }
   }

   public VIPInvestData VIPInvestData
   {
      get { return m_VIPInvestData; }
   }

   public long LastFlowerUseTime
   {
      get { return m_LastFlowerUseTime; }
      set { m_LastFlowerUseTime = value; }
   }

   public long LastBombUseTime
   {
      get { return m_LastBombUseTime; }
      set { m_LastBombUseTime = value; }
   }

   public int FlowerCount
   {
      get { return m_FlowerCount; }
      set { m_FlowerCount = value; }
   }

   public bool IsOpenLevelPanel
   {
      get { return m_OpenLevelPanel; }
      set { m_OpenLevelPanel = value; }
   }

   public bool IsGetEquipByGuildWarehouse
   {
      get { return m_IsGetEquipByGuildWarehouse; }
      set { m_IsGetEquipByGuildWarehouse = value; }
   }

   public int BombCount
   {
      get { return m_BombCount; }
      set { m_BombCount = value; }
   }

   public List<int> CacheActivityIds
   {
      get { return m_CacheActivityIds; }
   }

   public bool IsTopRightAutoExitOnShow
   {
      get { return m_isTopRightAutoExitOnShow; }
      set { m_isTopRightAutoExitOnShow = value; }
   }

   public int CurTowerId
   {
      get { return m_curTowerId; }
      set { m_curTowerId = value; }
   }

   public int SLBossAllTime
   {
      get { return m_SLBossAllTime; }
      set { m_SLBossAllTime = value; }
   }

   public bool IsShowMenuEffect
   {
      get { return m_bIsShowMenuEffect; }
      set { m_bIsShowMenuEffect = value; }
   }

   public bool IsCopySceneUI
   {
      get { return m_bIsCopySceneUI; }
      set { m_bIsCopySceneUI = value; }
   }

   public bool IsAuctionTip
   {
      get { return m_IsAuctionTip; }
      set { m_IsAuctionTip = value; }
   }

   public bool IsGuildWarehouse
   {
      get { return m_IsGuildWarehouse; }
      set { m_IsGuildWarehouse = value; }
   }

   public bool IsComareSelf
   {
      get { return m_IsCompareSelf; }
      set { m_IsCompareSelf = value; }
   }

   public List<int> GuildFormationList
   {
      get { return m_GuildFormationList; }
      set { m_GuildFormationList = value; }
   }

   public int PkValue
   {
      get { return m_PkValue; }
      set { m_PkValue = value; }
   }

   public long ReducePkValueTime
   {
      get { return m_ReducePkValueTime; }
      set { m_ReducePkValueTime = value; }
   }

   public long CreateTime
   {
      get { return m_CreateTime; }
      set { m_CreateTime = value; }
   }

   public int VipLvl
   {
      get { return m_VipLvl; }
      set { m_VipLvl = value; }
   }

   public int OldVipLvl
   {
      get { return m_OldVipLvl; }
      set { m_OldVipLvl = value; }
   }

   public int VipExp
   {
      get { return m_VipExp; }
      set { m_VipExp = value; }
   }

   public long MaxExpCS
   {
      get { return m_MaxExpCS; }
      set { m_MaxExpCS = value; }
   }

   public byte[] FunctionOpen
   {
      get { return m_FunctionOpen; }
      set { m_FunctionOpen = value; }
   }

   public Shark.Tab_ActivityBase SelectActivityItem
   {
      get { return m_SelectActivityItem; }
      set { m_SelectActivityItem = value; }
   }

   public int TotalActivityNum
   {
      // Each read asks the mission manager for the mission data stored under
      // EMissionDataId.TotalActivityNum.
      get { return GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.TotalActivityNum); }
      set { m_TotalActivityNum = value; }
   }

   public bool IsYueKaRedPoint
   {
      get { return m_IsYueKaRedPoint; }
      set { m_IsYueKaRedPoint = value; }
   }

   public int CurStorySceneId
   {
      get { return m_CurStorySceneId; }
      set { m_CurStorySceneId = value; }
   }

   public int OldStarCount
   {
      get { return m_OldStarCount; }
      set { m_OldStarCount = value; }
   }

   public long CopyScenePass
   {
      get { return m_CopyScenePass; }
      set { m_CopyScenePass = value; }
   }

   public PvPContestData PvPContestData
   {
      get { return m_pvpContestData; }
      set { m_pvpContestData = value; }
   }

   private RealmData m_realmData;

    private SkillLevelUpRedPointManager m_skillRedPointManger;

   private WingData m_wingData;


   private LifeSkillData m_lifeSkillData;

   private AutoEquipItem m_AutoEquip;

   private StarSoulData m_StarSoulData;

   private int m_TatoolLvl;

   private int m_CuiTiExp;

   private int m_CuiTiLvl;

   private List<SMDSmeltBody> m_SmeltBodyList;

   private List<SMDSmeltBodyElement> m_SmeltBodyElementList;

   private List<SMDGodEquipStr> m_GodEquipStrengthenList;

   private List<int> m_EquipStrengthenLvl;

   private List<int> m_EquipStrengthenExp;

   private Transform m_ParentTranform;

   private InlayData m_inlayData;

    #region add dragon

    private PetData m_PetData;

   private PetSoulStoneData m_PetSoulStoneData;
   #endregion


   private long m_GuildId;

   private int m_GuildSceneId;

   private SMDGuildAlert m_GuildAlert;

   private SMDOfflineReward m_OffLineReward;

   /// <summary>
   /// Created by its initializer and never reassigned in CleanUp. Its contents carry over a reset
   /// unless the FestivalShopInfo setter swaps in another list.
   /// </summary>
   private List<FestivalShopItemInfo> m_FestivalShopInfo = new List<FestivalShopItemInfo>();

   private List<FestivalShopItemInfo> m_SpringFestivalShopInfo = new List<FestivalShopItemInfo>();

   //星闻订阅商城数据
   private List<FestivalShopItemInfo> m_XingWenShopInfo = new List<FestivalShopItemInfo>();

   private bool m_guildAlertType;

   private int m_CurContribute;

   private int m_FrozenContribute;

   private List<LuckyRollItem> m_LowRollItem = new List<LuckyRollItem>();

   private List<LuckyRollItem> m_HighRollItem = new List<LuckyRollItem>();

    private FlyData m_FlyData;

   private AuctionData m_AuctionData;

   private int m_AuctionItemType;

   private int m_AuctionUIControl;

   private int m_SelStarSkyIndex;

   private HonorData m_honorData;

   private PvPContestData m_pvpContestData;

   private int m_PvpCamp;

   private TeamShipData m_TeamShipData;

   private ZhenFaData m_ZhenFaData;

   private int m_ShopRefreshType;

   private int m_ShopRefreshTime;

   private bool m_ShopCanRefreshByHand;

   private int m_ShopRefreshByHandMoneyType;

   private int m_ShopRefreshByHandMoneyNum;

   private int m_CurStorySceneId;

   private long m_CopyScenePass;

   private int m_TotalActivityNum;

   private Shark.Tab_ActivityBase m_SelectActivityItem;

   private BloodData m_BloodData;

   /// <summary>
   /// Like the festival shop lists, the mail list is created by its initializer and left alone by
   /// CleanUp.
   /// </summary>
   private List<SMDMailData> m_Mails = new List<SMDMailData>();

   /// <summary>
   /// CleanUp sets this to 256 zero bytes. The FunctionOpen setter can replace it with an array of
   /// any length, since nothing here checks the size.
   /// </summary>
   private byte[] m_FunctionOpen;

   private MissionSectionData m_missionSectionData;

   private AvatarData m_AvatarData;

   private int m_VipLvl;

   private int m_VipExp;

   private long m_VipTime;

   private int m_OldVipLvl;

   private int m_PkValue;

   private long m_ReducePkValueTime;

   private List<int> m_GuildFormationList;

   private long m_LastDeathTime;

   private string m_KillerName;

   private long m_KillerGuid;

   private int m_CopySceneId;

   private int m_CopySceneStage;

   private int m_CopySceneEvaluetion;

   private int m_CSEvaluetionStage;

   private int m_CopySceneLeftMillSecs;

   private List<int> m_CopySceneUserParam;

   private bool m_bIsInMoneyCopyScene;

   private int m_CurCopySceneReliveTimes;

   private bool m_IsCompareSelf;

   private bool m_IsAuctionTip;

   private bool m_IsGuildWarehouse;

   private int m_ServerLevel;

   private long m_SilenceTime;

   private bool m_bIsShowMenuEffect;

   private bool m_bIsCopySceneUI;

   private List<int> m_CacheActivityIds;

   private CopySceneEndData m_copySceneEndData;

   public bool m_NoMoreWarningYunaBaoBuyCount;

   private long m_CurCopySceneEndTime;

   private List<int> m_XiLianAttrValue;

   private List<int> m_GodEngineryLvl;

   private List<int> m_GodEngineryExp;

   private int m_WorldBossDropId;

   private bool m_IsChangeJobRedPoint;

   private int m_SLBossAllTime;

   private long m_MaxExpCS;

   private int m_curTowerId;

   private bool m_isTopRightAutoExitOnShow;

   private int m_ScenePoint;

   private bool m_OpenLevelPanel;

   private int m_FlowerCount;

   private int m_BombCount;

   private long m_LastFlowerUseTime;

   private long m_LastBombUseTime;

   private VIPInvestData m_VIPInvestData;

   private int m_CreatePlayerRandomId;

   private bool m_bIsOnTowerGuide;

   private JuHunData m_JuHunData;

   private long m_CreateTime;

   private long m_RechargeGiftTime;

   private bool m_IsOpenFuLi;

   private bool m_bIsGotoCopySceneShop;

   private int m_OldStarCount;

   private int m_ActiveChangeShenTongId;

   private TianFuData m_TianFuData;

   private GC_YunGou_Ret m_CacheYunGouData;

   private bool m_GuildWarehouseIsShowMyEquip;

   private ShenShouData m_ShenShouData;

   private bool m_IsYueKaRedPoint;

   private bool m_IsFindReward;

   private int m_RechargeAndConsume;

   private ActivityAvatarData m_ActivityAvatarData;

   private bool m_IsGetEquipByGuildWarehouse;

   private long m_LoginTime;

   private bool m_IsAvaterShop;

   private bool m_IsHunLiAdd;

   private EquipGhostData m_EquipGhostData;

   private BenYuanData m_BenYuanData;

   private LingBaoData m_LingBaoData;

   private JieYuanData m_JieYuanData;

   private JieSoulStoneData m_JieSoulStoneData;

   private SMDLadderData m_LadderData;

   private PeiShiDatacs m_PeiShiData;

   private ChiJiData m_ChiJiData;

   private LadderData m_LadderMatchData;

   private long m_buyDailyProductStartTime;

   private WorldCupData m_WorldCupData;

   private int m_WorldCupRank;

   private int m_WorldCupRankPoint;

   private FuLiDaTingData m_FuLiDaTingData;

   private ChatInfo m_CacheChatInfo;

   private OtherWorldData m_OtherWorldData;

   private XingHunData m_XingHunData;

   private TeZhiItemCtrl m_TeZhiItemCtrl;

   private SMDTeZhiItem m_TeZhiItem;

   private bool m_IsCanFly;

   private bool m_IsGoToShop;

   private StarSkyData m_StarSkyData;

   public UIEventListener.VoidDelegate DropListItemOnClick;

   /// <summary>
   /// Suit stones per component, keyed 0 to 10, with two EquipSetStone entries per list after
   /// ClearEquipSuitStoneData. FillEquipSuiStoneData and UpdateEquipSuitData overwrite Id and Level
   /// on the existing entries instead of replacing them.
   /// </summary>
   private Dictionary<int, List<EquipSetStone>> m_EquipSuitStoneData;

   private int m_OCMinutes;

   /// <summary>
   /// These shop, ranking and world cup lists are created once here, and CleanUp does not touch
   /// them. Their property setters clear and refill them instead of swapping the reference, so a
   /// list fetched earlier from a getter shows the new contents.
   /// </summary>
   private List<SMDJingXiXianGouUnit> m_JingXiXianGouData = new List<SMDJingXiXianGouUnit>();

   private List<SMDTianDaoShengYuanRank> m_TianDaoShengYuanRank = new List<SMDTianDaoShengYuanRank>();

   private List<SMDRandomShopData> m_RandomShopData = new List<SMDRandomShopData>();

   private List<SMDRandomShopData> m_PurchaseInfo = new List<SMDRandomShopData>();

   private List<SMDRandomShopData> m_LimitShopInfo = new List<SMDRandomShopData>();

   private List<int> m_CurPur = new List<int>();

   private List<GCWorldCupShopData> m_WorldCupShopData = new List<GCWorldCupShopData>();

   private List<SMDWorldCupRankUnit> m_WorldCupRankList = new List<SMDWorldCupRankUnit>();

   private List<GCWorldCupRankReward> m_WorldCupRankReward = new List<GCWorldCupRankReward>();

   private List<GCWorldCupRankReward> m_WorldCupItemUseList = new List<GCWorldCupRankReward>();

   public CopySceneEndData CopySceneEndData
   {
      get { return m_copySceneEndData; }
      set { m_copySceneEndData = value; }
   }

   public int PvpCamp
   {
      get { return m_PvpCamp; }

      set { m_PvpCamp = value; }
   }

   public List<SMDMailData> Mails
   {
      get
      {
         return m_Mails;
      }
      set
      {
         m_Mails = value;
      }
   }

   public bool IsFindReward
   {
      get
      {
         return m_IsFindReward;
      }
      set
      {
         m_IsFindReward = value;
      }
   }

   public int RechargeAndConsume
   {
      get
      {
         return m_RechargeAndConsume;
      }
      set
      {
         m_RechargeAndConsume = value;
      }
   }

   public HonorData HonorData
   {
      get
      {
         return m_honorData;
      }
      set
      {
         m_honorData = value;
      }
   }

   public int ShopRefreshType
   {
      get
      {
         return m_ShopRefreshType;
      }
      set
      {
         m_ShopRefreshType = value;
      }
   }

   public bool GuildWarehouseIsShowMyEquip
   {
      get
      {
         return m_GuildWarehouseIsShowMyEquip;
      }
      set
      {
         m_GuildWarehouseIsShowMyEquip = value;
      }
   }

   public int ShopRefreshTime
   {
      get
      {
         return m_ShopRefreshTime;
      }
      set
      {
         m_ShopRefreshTime = value;
      }
   }

   public bool ShopCanRefreshByHand
   {
      get
      {
         return m_ShopCanRefreshByHand;
      }
      set
      {
         m_ShopCanRefreshByHand = value;
      }
   }

   public bool IsAvaterShop
   {
      get
      {
         return m_IsAvaterShop;
      }
      set
      {
         m_IsAvaterShop = value;
      }
   }

   public bool IsHunLiAdd
   {
      get
      {
         return m_IsHunLiAdd;
      }
      set
      {
         m_IsHunLiAdd = value;
      }
   }

   public int ShopRefreshByHandMoneyType
   {
      get
      {
         return m_ShopRefreshByHandMoneyType;
      }
      set
      {
         m_ShopRefreshByHandMoneyType = value;
      }
   }

   public int ShopRefreshByHandMoneyNum
   {
      get
      {
         return m_ShopRefreshByHandMoneyNum;
      }
      set
      {
         m_ShopRefreshByHandMoneyNum = value;
      }
   }

    public int DimensionId
    {
        get
        {
            return m_DimensionId;
        }
        set
        {
            m_DimensionId = value;
        }
    }

   public int CurrentGuildContribute
   {
      get
      {
         return m_CurContribute;
      }
      set
      {
         m_CurContribute = value;
      }
   }

   public long GuildId
   {
      get
      {
         return m_GuildId;
      }
      set
      {
         m_GuildId = value;
      }
   }

   #region 开服排行
   private int m_CurKaiFuPaiHangIndex;

   private List<SMDKaiFuPaiHangRankData> m_KaiFuPaiHang;

   public int CurKaiFuPaiHangIndex
   {
      get { return m_CurKaiFuPaiHangIndex; }
      set { m_CurKaiFuPaiHangIndex = value; }
   }

   bool m_IsOpenKaiFuPaiHang;
   public bool IsOpenKaiFuPaiHang
   {
      get { return m_IsOpenKaiFuPaiHang; }
      set { m_IsOpenKaiFuPaiHang = value; }
   }
   
   bool m_IsOpenRecharge;

   public bool IsOpenRecharge
   {
      get { return m_IsOpenRecharge; }
      set { m_IsOpenRecharge = value; }
   }

   bool m_IsOpenYuanBaoTouZi;
   public bool IsOpenYuanBaoTouZi
   {
      get { return m_IsOpenYuanBaoTouZi; }
      set { m_IsOpenYuanBaoTouZi = value; }
   }

   bool m_IsOpenYuanBaoTouZiPlus;
   public bool IsOpenYuanBaoTouZiPlus
   {
      get { return m_IsOpenYuanBaoTouZiPlus; }
      set { m_IsOpenYuanBaoTouZiPlus = value; }
   }

   bool m_IsBuyFesTouzi;
   public bool IsBuyFesTouzi
   {
      get { return m_IsBuyFesTouzi; }
      set { m_IsBuyFesTouzi = value; }
   }

   bool m_IsOpenFesTouZiPlus;
   public bool IsOpenFesTouzi
   {
      get { return m_IsOpenFesTouZiPlus; }
      set { m_IsOpenFesTouZiPlus = value; }
   }
    #endregion



   private int bShowXingHunZhuanJingId = -1;

   public int ShowXingHunZhuanJingId
   {
      get { return bShowXingHunZhuanJingId; }
      set { bShowXingHunZhuanJingId = value; }
   }
   //标签页
   bool IsGuildBlessTab = false;

   public bool bIsGuildBlessTab
   {
      get { return IsGuildBlessTab; }
      set { IsGuildBlessTab = value; }
   }

   public string GuildName { get; set; }

   bool m_IsSLbossRecomm;

   public bool IsSLbossRecomm
   {
      get { return m_IsSLbossRecomm; }
      set { m_IsSLbossRecomm = value; }
   }

   public bool IsGotoCopySceneShops
   {
      get { return m_bIsGotoCopySceneShop; }
      set { m_bIsGotoCopySceneShop = value; }
   }

   public bool IsOpenFuLi
   {
      get { return m_IsOpenFuLi; }
      set { m_IsOpenFuLi = value; }
   }

   public string PartnerName { get; set; }

   public long PartnerGuid { get; set; }

   public long DivorceCD { get; set; }

   public long PartnerDate { get; set; }

   public int PartnerMenPai { get; set; }

   public int GuildPosition { get; set; }

   public string MemMarryName { get; set; }

   public int MemMarryType { get; set; }

   public long MemMarryTime { get; set; }

   public int MyHunLiId { get; set; }

   public SMDMarryPlayerInfo XinRen_1 { get; set; }

   public SMDMarryPlayerInfo XinRen_2 { get; set; }

   public int HunLiId { get; set; }

   public int GuildLevel { get; set; }

   public int GuildDinnerQuestionId { get; set; }

   public string GuildDinnerAnswerPlayerName { get; set; }

   public int GuildDinnerAnswerPlayerNum { get; set; }

   public long GuildDinnerQuestionTime { get; set; }

   public int GuildBossCount { get; set; }

   public int GuildBossId { get; set; }

   public int GuildBossItemCount { get; set; }

   public int GuildBossState { get; set; }

   public int GuildBossLevel { get; set; }

   /// <summary>
   /// CleanUp sets this to a new Obj_OtherPlayer, not null, so readers get an object even before
   /// any player is focused.
   /// </summary>
   public Obj_OtherPlayer FocusOtherPlayer { get; set; }

   private List<long> m_ApplyGuildId = new List<long>();

   private List<long> m_InviteGuildId = new List<long>();

   public List<SMDGuildLuckyPacket> GuildLuckyPacketList { get; set; }

   public List<SMDMarryPlayerInfo> MarryApplyList { get; set; }

   public List<SMDMarryPlayerInfo> MarryBinKeList { get; set; }

   public int GuildDuoMaoMaoPoint { get; set; }

   public long GuildDuoMaoMaoHighTime { get; set; }

   public long GuildDuoMaoMaoLowTime { get; set; }

   public int DuoMaoMaoSceneHighNum { get; set; }

   public int DuoMaoMaoSceneLowNum { get; set; }

   public int HunLiPeopleMaxNum { get; set; }

   public int GuildSceneInstId
   {
      get
      {
         return m_GuildSceneId;
      }
      set
      {
         m_GuildSceneId = value;
      }
   }

   public SMDGuildAlert GuildAlert
   {
      get
      {
         return m_GuildAlert;
      }
      set
      {
         m_GuildAlert = value;
      }
   }

   public SMDOfflineReward OffLineReward
   {
      get
      {
         return m_OffLineReward;
      }
      set
      {
         m_OffLineReward = value;
      }
   }

   public List<FestivalShopItemInfo> FestivalShopInfo
   {
      get
      {
         return m_FestivalShopInfo;
      }
      set
      {
         m_FestivalShopInfo = value;
      }
   }

   public List<FestivalShopItemInfo> SpringFestivalShopInfo
   {
      get
      {
         return m_SpringFestivalShopInfo;
      }
      set
      {
         m_SpringFestivalShopInfo = value;
      }
   }

   public List<FestivalShopItemInfo> XingWenShopInfo
   {
      get
      {
         return m_XingWenShopInfo;
      }
      set
      {
         m_XingWenShopInfo = value;
      }
   }

   public List<LuckyRollItem> LowLuckyRollInfo
   {
      get { return m_LowRollItem; }

      set { m_LowRollItem = value; }
   }

   public List<LuckyRollItem> HighLuckyRollInfo
   {
      get { return m_HighRollItem; }

      set { m_HighRollItem = value; }
   }

   public bool GuildAlertType
   {
      get
      {
         return m_guildAlertType;
      }
      set
      {
         m_guildAlertType = value;
      }
   }

   List<int> m_guildGroupRedPoint = new List<int>();

   public List<int> GuildGroupRedPoint
   {
      get
      {
         return m_guildGroupRedPoint;
      }

      set
      {
         m_guildGroupRedPoint = value;
      }
   }

   public int FrozenContribute
   {
      get
      {
         return m_FrozenContribute;
      }
      set
      {
         m_FrozenContribute = value;
      }
   }

   public List<long> ApplyGuildId
   {
      get { return m_ApplyGuildId; }
      set { m_ApplyGuildId = value; }
   }

   public List<long> InviteGuildId
   {
      get { return m_InviteGuildId; }
      set { m_InviteGuildId = value; }
   }

   public InlayData InlayData
   {
      get { return m_inlayData; }
      set { m_inlayData = value; }
   }

   public WingData WingData
   {
      get { return m_wingData; }
      set { m_wingData = value; }
   }

   public long LastDeathTime
   {
      get { return m_LastDeathTime; }
      set { m_LastDeathTime = value; }
   }

   public string KillerName
   {
      get { return m_KillerName; }
      set { m_KillerName = value; }
   }

   public long KillerGuid
   {
      get { return m_KillerGuid; }
      set { m_KillerGuid = value; }
   }

   public long NextFreeWishTick { get; set; }

   public long NextFreeXHWishTick { get; set; }

   public int CopySceneId
   {
      get { return m_CopySceneId; }
      set { m_CopySceneId = value; }
   }

   public int CopySceneStage
   {
      get { return m_CopySceneStage; }
      set { m_CopySceneStage = value; }
   }

   public int CopySceneEvaluetion
   {
      get { return m_CopySceneEvaluetion; }
      set { m_CopySceneEvaluetion = value; }
   }

   public int CSEvaluetionStage
   {
      get { return m_CSEvaluetionStage; }
      set { m_CSEvaluetionStage = value; }
   }

   public int CopySceneLeftMillSecs
   {
      get { return m_CopySceneLeftMillSecs; }
      set { m_CopySceneLeftMillSecs = value; }
   }

   public List<int> CopySceneUserParam
   {
      get { return m_CopySceneUserParam; }
   }

   public List<int> CopySceneParam
   {
      get
      {
         return m_CopySceneParam;
      }
      set
      {
         m_CopySceneParam = value;
      }
   }

   private List<bool> m_ShenWangYouLeChangList;

   public List<bool> ShenWangYouLeChangList
   {
      get
      {
         return m_ShenWangYouLeChangList;
      }

      set
      {
         m_ShenWangYouLeChangList = value;
      }
   }


   public bool NoMoreWarningYunaBaoBuyCount
   {
      get { return m_NoMoreWarningYunaBaoBuyCount; }
      set { m_NoMoreWarningYunaBaoBuyCount = value; }
   }

   public long LastReducePkValueTime { get; set; }

   /// <summary>
   /// 当前副本结束时间
   /// </summary>
   public long CurCopySceneEndTime
   {
      get { return m_CurCopySceneEndTime; }
      set { m_CurCopySceneEndTime = value; }
   }

   /// <summary>
   /// 当前副本复活次数
   /// </summary>
   public int CurCopySceneReliveTimes
   {
      get { return m_CurCopySceneReliveTimes; }
      set { m_CurCopySceneReliveTimes = value; }
   }

   public long CollectActivityEnd { get; set; }

   /// <summary>
   /// Starts as true from its initializer. CleanUp does not reset it.
   /// </summary>
   public bool CanPlayDieAnim { get; set; } = true;

   public LifeSkillData LifeSkillData
   {
      get { return m_lifeSkillData; }
      set { m_lifeSkillData = value; }
   }

   public RealmData RealmData
   {
      get { return m_realmData; }
      set { m_realmData = value; }
   }

   public SkillLevelUpRedPointManager SkillRedPointManager
        {
            get { return m_skillRedPointManger; }
            set { m_skillRedPointManger = value; }
        }

    public CardGameData CardGameData
   {
      get { return m_cardGameData; }
      set { m_cardGameData = value; }
   }

   public MiniMapData MiniMapData
   {
      get { return m_miniMapData; }
      set { m_miniMapData = value; }
   }

   /// <summary>
   /// Forwards to Update on the MiniMapData object that CleanUp created. If the MiniMapData setter
   /// has stored null, this call throws a NullReferenceException.
   /// </summary>
   public void UpdateMiniMapAutoPathing()
   {
      m_miniMapData.Update();
   }

   /// <summary>
   /// 技能
   /// </summary>
   public OwnSkillData[] OwnSkillInfo
   {
      get { return m_OwnSkillInfo; }
      set { m_OwnSkillInfo = value; }
   }

   /// <summary>
   /// Holds one SMDChangeShenTongInfo per page. GetShenTongList picks the page by
   /// ActiveChangeShenTongId. The list is empty after CleanUp until InitChangeShenTongInfo fills
   /// it.
   /// </summary>
   private List<SMDChangeShenTongInfo> m_ChangeShenTongInfo;

   public List<SMDChangeShenTongInfo> ChangeShenTong
   {
      get { return m_ChangeShenTongInfo; }
   }

   /// <summary>
   /// Replaces the page at nIndex in place and cannot append. An index outside the current list
   /// makes the List indexer throw ArgumentOutOfRangeException.
   /// </summary>
   public void SetChangeShenTongInfo(SMDChangeShenTongInfo vInfo, int nIndex)
   {
      m_ChangeShenTongInfo[nIndex] = vInfo;
   }

   /// <summary>
   /// Swaps in SkillId for every active skill on page nIndex that shares its group, where the group
   /// is the id divided by 100 in integer division. For example, with ActiveSkill [1203, 1501] and
   /// SkillId 1207, 1203 becomes 1207 and 1501 stays. If no entry shares the group, nothing is
   /// added.
   /// </summary>
   public void SetChangeShenTongInfo(int nIndex, int SkillId)
   {
      for (int i = 0; i < m_ChangeShenTongInfo[nIndex].ActiveSkill.Count; i++)
      {
         if (m_ChangeShenTongInfo[nIndex].ActiveSkill[i]/100 == SkillId/100)
         {
            m_ChangeShenTongInfo[nIndex].ActiveSkill[i] = SkillId;
         }
      }
   }

   /// <summary>
   /// Clears and copies into the existing list instead of keeping vList. The ChangeShenTong getter
   /// therefore keeps returning the same list object, and later edits to vList by the caller do not
   /// reach it.
   /// </summary>
   public void InitChangeShenTongInfo(List<SMDChangeShenTongInfo> vList)
   {
      m_ChangeShenTongInfo.Clear();
      m_ChangeShenTongInfo.AddRange(vList);
   }


   /// <summary>
   /// This auto-property, not the m_ActiveChangeShenTongId field, is the page index that
   /// GetShenTongList uses. CleanUp sets it to 0.
   /// </summary>
   public int ActiveChangeShenTongId { get; set; }

   /// <summary>
   /// 已打开的门派技能
   /// </summary>
   public List<int> MenPaiSkills
   {
      get
      {
         return m_MenPaiSkills;
      }
      set
      {
         m_MenPaiSkills = value;
      }
   }

   /// <summary>
   /// 主角被动技能ID列表
   /// </summary>
   public List<int> PassiveSkillList
   {
      get
      {
         return m_PassiveSkillList;
      }
      set
      {
         m_PassiveSkillList = value;
      }
   }

   /// <summary>
   /// 临时技能管理器
   /// </summary>
   public Dictionary<int, OwnSkillData> TmpSkillInfo
   {
      get
      {
         return m_TmpSkillInfo;
      }
      set
      {
         m_TmpSkillInfo = value;
      }
   }

   /// <summary>
   /// 公共冷却时间技能开始时间
   /// </summary>
   public float SkillPublicTime
   {
      get
      {
         return m_nSkillPublicTime;
      }
      set
      {
         m_nSkillPublicTime = value;
      }
   }

   /// <summary>
   ///	是否可以PK白名
   /// </summary>
   public bool IsCanPKLegal
   {
      get
      {
         return m_bIsCanPKLegal;
      }
      set
      {
         m_bIsCanPKLegal = value;
      }
   }

   /// <summary>
   /// PK模型
   /// </summary>
   public int PkModle
   {
      get
      {
         return m_nPkModle;
      }
      set
      {
         m_nPkModle = value;
      }
   }

   /// <summary>
   /// 隐身级别
   /// </summary>
   public int StealthLev
   {
      get
      {
         return m_nStealthLev;
      }
      set
      {
         m_nStealthLev = value;
      }
   }

   /// <summary>
   /// VIP资格, -1实时获取, >-1 有VIP
   /// </summary>
   public int VipCost
   {
      get
      {
         return m_nVipCost;
      }
      set
      {
         m_nVipCost = value;
      }
   }

   /// <summary>
   /// 效果图标
   /// </summary>
   public List<ClientImpactInfo> ClientImpactInfo
   {
      get
      {
         return m_ClientImpactInfo;
      }
      set
      {
         m_ClientImpactInfo = value;
      }
   }

   /// <summary>
   /// 人物面板属性
   /// </summary>
   public BaseAttr MainPlayerBaseAttr
   {
      get
      {
         return m_MainPlayerBaseAttr;
      }
      set
      {
         m_MainPlayerBaseAttr = value;
      }
   }

   /// <summary>
   /// 玩家进入场景临时缓存
   /// </summary>
   public PlayerEnterSceneCache EnterSceneCache
   {
      get
      {
         return m_EnterSceneCache;
      }
      set
      {
         m_EnterSceneCache = value;
      }
   }

   /// <summary>
   /// 背包包裹
   /// </summary>
   public CItemContainer BackPack
   {
      get
      {
         return m_oBackPack;
      }
      set
      {
         m_oBackPack = value;
      }
   }

   /// <summary>
   /// 装备包裹
   /// </summary>
   public CItemContainer EquipPack
   {
      get
      {
         return m_oEquipPack;
      }
      set
      {
         m_oEquipPack = value;
      }
   }

   /// <summary>
   /// Item 信息框
   /// </summary>
   public CItem PopItem
   {
      get
      {
         return m_PopItem;
      }

      set
      {
         m_PopItem = value;
      }
   }

   public CItem TipItem
   {
      get { return m_TipItem; }
      set { m_TipItem = value; }
   }

   public object TipAuctionItem
   {
      get { return m_TipAuctionItem; }
      set { m_TipAuctionItem = value; }
   }
   public SMDShenShouItem TipShenShouEquipItem
   {
      get { return m_TipShenShouEquipItem; }
      set { m_TipShenShouEquipItem = value; }
   }

   public ShenShouItemCtrl ShenShouEquipItemCtrl
   {
      get { return m_ShenShouEquipItemCtrl; }
      set { m_ShenShouEquipItemCtrl = value; }
   }

   public SMDBenYuanItemUnit TipBenYuanItem
   {
      get { return m_TipBenYuanItem; }
      set { m_TipBenYuanItem = value; }
   }

   public BenYuanItemCtrl BenYuanItemCtrl
   {
      get { return m_BenYuanItemCtrl; }
      set { m_BenYuanItemCtrl = value; }
   }

   public SMDJieYuanItemUnit TipJieYuanItem
   {
      get { return m_TipJieYuanItem; }
      set { m_TipJieYuanItem = value; }
   }

   public JieYuanItemCtrl JieYuanItemCtrl
   {
      get { return m_JieYuanItenCtrl; }
      set { m_JieYuanItenCtrl = value; }
   }

   public SMDXingZhangItemUnit TipXingZhangItem
   {
      get { return m_TipXingZhangItem; }
      set { m_TipXingZhangItem = value; }
   }

   public XingZhangItemCtrl XingZhangItemCtrl
   {
      get { return m_XingZhangItemCtrl; }
      set { m_XingZhangItemCtrl = value; }
   }



   public ShowItem OtherEquip
   {
      get { return m_OtherEquip; }
      set { m_OtherEquip = value; }
   }
   
   public Vector3 StrMsgBoxPos { get; set; }

   public string StrMsgToPop { get; set; }

   public Vector3 StarPictureBoxPos { get; set; }

    public int HandMadeLostItemId { get; set; }

    public Vector3 HandMadeLostItemPos { get; set; }

   public List<string> DropListItems { get; set; }

   public Vector3 DropListPos { get; set; }

   public int StarPictureIdToPop { get; set; }

   /// <summary>
   /// Writes the same field as the TipItem setter and does nothing else.
   /// </summary>
   public void SetTipItemNoPop(CItem item)
   {
      m_TipItem = item;
   }

   /// <summary>
   /// Writes the same field as the OtherEquip setter and does nothing else.
   /// </summary>
   public void SetOtherTipEquip(ShowItem item)
   {
        m_OtherEquip = item;
    }

   /// <summary>
   /// 临时容器
   /// </summary>
   public CItemContainer TmpBackPack
   {
      get
      {
         return m_oTmpBackPack;
      }
      set
      {
         m_oTmpBackPack = value;
      }
   }

   public bool FriendTip
   {
      get
      {
         return m_FriendTip;
      }
      set
      {
         m_FriendTip = value;
      }
   }

   public int WarehouseIndex
   {
      get
      {
         return m_WarehouseIndex;
      }
      set
      {
         m_WarehouseIndex = value;
      }
   }

   public UIItemCtrl ItemCtrl
   {
      get { return m_ItemCtrl; }
      set { m_ItemCtrl = value; }
   }

   bool m_IsChiJiZhongDu;

   public bool IsChiJiZhongDu
   {
      get { return m_IsChiJiZhongDu; }
      set { m_IsChiJiZhongDu = value; }
   }

   public MONEY Money
   {
      get
      {
         return m_Money;
      }
      set
      {
         m_Money = value;
      }
   }

   /// <summary>
   /// 造型ID
   /// </summary>
   public int ModelVisualID
   {
      get
      {
         return m_ModelVisualID;
      }
      set
      {
         m_ModelVisualID = value;
      }
   }

   /// <summary>
   /// 角色属性信息
   /// </summary>
   public RoleAttrData AttrData
   {
      get
      {
         return m_AttrData;
      }
      set
      {
         m_AttrData = value;
      }
   }

   public StarSoulData StarSoulData
   {
      get
      {
         return m_StarSoulData;
      }

      set
      {
         m_StarSoulData = value;
      }
   }




   public List<SMDSmeltBody> SmeltBodyList
   {
      get
      {
         return m_SmeltBodyList;
      }
      set
      {
         m_SmeltBodyList = value;
      }
   }

   public List<SMDSmeltBodyElement> SmeltBodyElementList
   {
      get
      {
         return m_SmeltBodyElementList;
      }
      set
      {
         m_SmeltBodyElementList = value;
      }
   }

   public List<SMDGodEquipStr> GodEquipStrengthenList
   {
      get
      {
         return m_GodEquipStrengthenList;
      }

      set
      {
         m_GodEquipStrengthenList = value;
      }
   }

   public List<int> EquipStrengthenLvl
   {
      get
      {
         return m_EquipStrengthenLvl;
      }
      set
      {
         m_EquipStrengthenLvl = value;
      }
   }

   public List<int> EquipStrengthenExp
   {
      get
      {
         return m_EquipStrengthenExp;
      }
      set
      {
         m_EquipStrengthenExp = value;
      }
   }

   public List<int> EquipXiLianAttrAndValue
   {
      get { return m_XiLianAttrValue; }
      set { m_XiLianAttrValue = value; }
   }

   public List<int> GodEngineryLvl
   {
      get { return m_GodEngineryLvl; }
      set { m_GodEngineryLvl = value; }
   }

   public List<int> GodEngineryExp
   {
      get { return m_GodEngineryExp; }
      set { m_GodEngineryExp = value; }
   }

   public Dictionary<int, List<EquipSetStone>> EquipSuitStoneData
   {
      get { return m_EquipSuitStoneData; }
   }

    /// <summary>
    /// 背包YB扩充
    /// </summary>
    public int BagSizeYBUnlock
   {
      get
      {
         return m_oBagSizeYBUnLocked;
      }
      set
      {
         // Only a decrease logs a warning. In every case the final assignment stores value, so the
         // field always ends equal to the last value set. For example, setting 20 and then 10
         // leaves 10 and logs one warning.
         if (m_oBagSizeYBUnLocked < value)//add
         {
            m_oBagSizeYBUnLocked = value;
         }
         else if (m_oBagSizeYBUnLocked > value)//del
         {
            UnityEngine.Debug.LogWarning("PlayerData.BagSizeYBUnlock is Less than value .");
         }
         m_oBagSizeYBUnLocked = value;
      }
   }

   public int WarehouseSizeUnLocked
   {
      get
      {
         return m_nWarehouseSizeUnLocked;
      }
      set
      {
         m_nWarehouseSizeUnLocked = value;
      }
   }

   /// <summary>
   /// 人物背包总大小
   /// </summary>
   public int TotalBagSize
   {
      // With 15 unlocked slots this returns 15 + 135 = 150. Right after CleanUp it returns 135.
      get { return BagSizeYBUnlock + 135; }
   }

   public long RechargeGiftTime
   {
      get { return m_RechargeGiftTime; }
      set { m_RechargeGiftTime = value; }
   }

   /// <summary>
   /// 人物仓库总大小
   /// </summary>
   public int TotalWarehouseSize
   {
      // With 10 unlocked warehouse slots this returns 80. Right after CleanUp it returns 70.
      get { return WarehouseSizeUnLocked + 70; }
   }

   /// <summary>
   /// 上次请求掉落物拾取的时间
   /// </summary>
   public float LastRequstPickUpTime
   {
      get;
      set;
   }

   /// <summary>
   /// 变身的ID
   /// </summary>
   public int BianShenId { get; set; }

   /// <summary>
   /// 玩家的淬体灵力
   /// </summary>
   public int CuiTiExp
   {
      get
      {
         return m_CuiTiExp;
      }
      set
      {
         m_CuiTiExp = value;
      }
   }

   public int TattoolLvl
   {
      get
      {
         return m_TatoolLvl;
      }
      set
      {
         m_TatoolLvl = value;
      }
   }

   /// <summary>
   /// 玩家的淬体级别
   /// </summary>
   public int CuiTiLvl
   {
      get
      {
         return m_CuiTiLvl;
      }
      set
      {
         m_CuiTiLvl = value;
      }
   }

   /// <summary>
   /// 玩家聊天框链接的坐标
   /// </summary>
   public Vector3 ChatUrlPosition
   {
      get
      {
         return m_ChatUrlPosition;
      }
      set
      {
         m_ChatUrlPosition = value;
      }
   }

    public PetData PetData
   {
      get
      {
         return m_PetData;
      }
      set
      {
         m_PetData = value;
      }
   }
   public PetSoulStoneData PetSoulStoneData
   {
      get
      {
         return m_PetSoulStoneData;
      }
      set
      {
         m_PetSoulStoneData = value;
      }
   }

   /// <summary>
   /// 是否在金币交易副本中
   /// </summary>
   public bool IsInMoneyCopyScene
   {
      get { return m_bIsInMoneyCopyScene; }
      set { m_bIsInMoneyCopyScene = value; }
   }

    public FlyData FlyData
    {
        get { return m_FlyData; }
        set { m_FlyData = value; }
    }

   /// <summary>
   /// There is no setter, so only CleanUp replaces this object.
   /// </summary>
   public AuctionData AuctionData
   {
      get { return m_AuctionData; }
   }

   public int AuctionItemType
   {
      get
      {
         return m_AuctionItemType;
      }
      set
      {
         m_AuctionItemType = value;
      }
   }

   public int AuctionUIControl
   {
      get
      {
         return m_AuctionUIControl;
      }
      set
      {
         m_AuctionUIControl = value;
      }
   }

    public AutoEquipItem AutoEquip
    {
        get
        {
            return m_AutoEquip;
        }

        set
        {
            m_AutoEquip = value;
        }
    }

   public int SelStarSkyIndex
   {
      get
      {
         return m_SelStarSkyIndex;
      }

      set
      {
         m_SelStarSkyIndex = value;
      }
   }
   public ZhenFaData ZhenFaData
   {
      get
      {
         return m_ZhenFaData;
      }

      set
      {
         m_ZhenFaData = value;
      }
   }

   public long Poses { get; set; }

   public TeamShipData TeamShipData
   {
      get
      {
         return m_TeamShipData;
      }
      set
      {
         m_TeamShipData = value;
      }
   }

   public BloodData BloodData
   {
      get
      {
         return m_BloodData;
      }

      set
      {
         m_BloodData = value;
      }
   }

   

   public AvatarData AvatarData
   {
      get
      {
         return m_AvatarData;
      }

      set
      {
         m_AvatarData = value;
      }
   }

   public int ServerLevel
   {
      get
      {
         return m_ServerLevel;
      }

      set
      {
         m_ServerLevel = value;
      }
   }

   public WarehouseData WarehouseData
   {
      get
      {
         return m_WarehouseData;
      }

      set
      {
         m_WarehouseData = value;
      }
   }

   public TreasureWarehouseData TreasureWarehouseData
   {
      get
      {
         return m_TreasureWarehouseData;
      }

      set
      {
         m_TreasureWarehouseData = value;
      }
   }

   public long SilenceTime
   {
      get { return m_SilenceTime; }
      set { m_SilenceTime = value; }
   }

   ExpCSData m_ExpCSData;

   public ExpCSData ExpCSData
   {
      get { return m_ExpCSData; }
      set { m_ExpCSData = value; }
   }

   JuHunCSData m_JuHunCSData;

   public JuHunCSData JuHunCSData
   {
      get { return m_JuHunCSData; }
      set { m_JuHunCSData = value; }
   }

   QianFaMoKuData m_QianFaMoKuData;

   public QianFaMoKuData QianFaMoKuData
   {
      get { return m_QianFaMoKuData; }
      set { m_QianFaMoKuData = value; }
   }

   BrawlCSData m_BrawlCSData;

   public BrawlCSData BrawlCSData
   {
      get { return m_BrawlCSData; }
      set { m_BrawlCSData = value; }
   }

   public int CurSceneClassId
   {
        get
        {
            return m_nCurSceneClassId;
        }
   }

   public int CurSceneInstId
   {
        get
        {
            return m_nCurSceneInstId;
        }
   }

   /// <summary>
   /// Sets both ids together. The two read-only properties above expose them, and this is the only
   /// place in the class that changes them.
   /// </summary>
   public void SetSceneId(int nClassId, int nInstId)
   {
       m_nCurSceneClassId = nClassId;
       m_nCurSceneInstId = nInstId;
   }

    public GC_OfflineReward OfflineRewardMsg
    {
        get;
        set;
    }

    /// <summary>
    /// 离线飞升分钟
    /// </summary>
    public int OCMinutes
    {
        get { return m_OCMinutes; }
        // The event fires on every assignment, even when the new value equals the old one.
        set
        {
            m_OCMinutes = value;
            CEventManager.Instance.FireEvent(EEventType.UpdateBoonOfflineAscension); //刷新离线飞升面板
        }
    }



    public float ExpRate
    {
        get;
        set;
    }

    WorldBossData m_WorldBossData;
    public WorldBossData WorldBossData
   {
      get { return m_WorldBossData; }
      set { m_WorldBossData = value; }
   }

   public int ProcessingChangeJobLevel
   {
      get;
      set;
   }

   public int ProcessingChangeJobStage
   {
      get;
      set;
   }

   public int WorldBossDropNPCId
   {
      get { return m_WorldBossDropId; }
      set { m_WorldBossDropId = value; }
   }

   public bool IsChangeJobRedPoint
   {
      get { return m_IsChangeJobRedPoint; }
      set { m_IsChangeJobRedPoint = value; }
   }

   /// <summary>
   /// Rebuilds the skill list from scratch. With a positive BianShenId it uses the transformation's
   /// skills; otherwise it uses the sect's skills from AttrData.MenPai, each mapped through
   /// GetChangeJobBaseSkill. If a config row is missing at any step, the list is left empty.
   /// </summary>
   public void UpdateMenPaiSkills()
   {
      m_MenPaiSkills.Clear();
      if (BianShenId > 0)
      {
         //变身技能
         // 变身组
         Tab_Vehicle vData = DataInstance<Tab_Vehicle>.Instance.GetDataById(BianShenId);
         if (vData != null)
         {
            // The transformation row points to a role base row, and that row's SkillIdList
            // supplies the skills.
            Tab_RoleBaseAttr rData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.RoleBaseId);
            if (rData != null)
            {
               for (int i = 0; i < rData.SkillIdList.Count; i++)
               {
                  int id = rData.SkillIdList[i];                      // 变身技能id   
                  // Ids of zero or below are placeholders in the skill list and are skipped.
                  if (id > 0)
                  {
                     m_MenPaiSkills.Add(id);
                  }
               }
            }
         }
      }
      else
      {
         //普通技能
         Tab_OccupationBase menPaiData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(AttrData.MenPai);
         if (menPaiData != null)
         {
            m_MenPaiSkills.Clear();
            for (int i = 0; i < menPaiData.SkillList.Count;i++)
            {
               // Each sect skill goes through GetChangeJobBaseSkill, so a skill that the player's
               // change-job stage replaces is listed under its new id. Unlike the transformation
               // branch, ids are not filtered here.
               m_MenPaiSkills.Add(GetChangeJobBaseSkill(menPaiData.SkillList[i]));
            }
         }
      }
   }

    /// <summary>
    /// Maps a base skill id to the id that replaces it at the main player's change-job level. It
    /// returns the first replacement found, or the input unchanged if there is no main player or no
    /// row matches.
    /// </summary>
    private int GetChangeJobBaseSkill(int nSkillExId)
    {
        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;

        if (player == null)
            return nSkillExId;

        int nChangeJobLevel = player.BaseAttr.ChangeJobLevel;
        
        // The rows checked run from MenPai + 1 to MenPai + ChangeJobLevel. For example, MenPai 10
        // with ChangeJobLevel 2 checks rows 11 and 12. A ChangeJobLevel of 0 checks none.
        for(int i = player.MenPai + 1; i <= (player.MenPai + nChangeJobLevel); i++)
        {
            Tab_ChangeJobBase DataInfo = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(i);

            // Only type 1 rows name a skill replacement: ParamList[0] is the old id and
            // ParamList[1] the new one. If row 11 holds [501, 601], an input of 501 becomes 601.
            if(DataInfo.Type == 1 && DataInfo.ParamList[0] == nSkillExId)
            {
                return DataInfo.ParamList[1];
            }
        }
        return  nSkillExId;
    }

   public ArtifactData ArtifactData
   {
      get { return m_ArtifactData; }
   }

   ArtifactData m_ArtifactData;


   /// <summary>
   /// 不含进阶的ID
   /// </summary>
   public int ChangeJobId
   {
      // Adds MainPlayerBaseAttr.ChangeJobLevel to AttrData.MenPai. MenPai 10 at change-job level 2
      // gives 12, the same sum that bounds GetChangeJobBaseSkill's loop, although that loop reads
      // the scene player's MenPai and BaseAttr.
      get
      {
         return MainPlayerBaseAttr.ChangeJobLevel + AttrData.MenPai;
      }
   }

   public RuneData RuneData
   {
      get { return m_RuneData; }
      set { m_RuneData = value; }
   }

   RuneData m_RuneData;


   long m_GuildWarehouseMoney;
   public long GuildWarehouseMoney
   {
      get { return m_GuildWarehouseMoney; }
      set { m_GuildWarehouseMoney = value; }
   }

    #region 装备洗炼相关

    /// <summary>
    /// 当前洗练的装备
    /// </summary>
   public int CurXiLianStrengthenEquip
   {
      get { return m_CurXiLianStrengthenEquip; }
      set { m_CurXiLianStrengthenEquip = value; }
   }

   //当前炼化装备的品质
   public int CurGodEngineryItemQuality
   {
      get { return m_CurGodEngineryItemQuality; }
      set { m_CurGodEngineryItemQuality = value; }
   }

   //当前炼化装备的装备类型
   public int CurGodEngineryId
   {
      get { return m_CurGodEngineryId; }
      set { m_CurGodEngineryId = value; }
   }

   int m_CurXiLianStrengthenEquip = -1;

   int m_CurGodEngineryItemQuality = -1;

   int m_CurGodEngineryId = -1;

   int m_CurSkillIndex = -1;

   int m_CurShenTongIndex = -1;

    #endregion


   /// <summary>
   /// 当前打开的神通页
   /// </summary>
   public int CurShenTongIndex
   {
      get
      {
         return m_CurShenTongIndex;
      }
      set
      {
         m_CurShenTongIndex = value;
      }
   }

   /// <summary>
   /// 当前打开的技能小页
   /// </summary>
   public int CurSkillIndex
   {
      get { return m_CurSkillIndex; }
      set { m_CurSkillIndex = value; }
   }

   public TianFuData TianFuData
   {
      get { return m_TianFuData; }
      set { m_TianFuData = value; }
   }



    /// <summary>
    /// Resets the player to a blank state by allocating new objects for the containers and feature
    /// data and writing defaults, many of them -1. Objects handed out before the call keep their
    /// old data. The constructor calls this, so everything it allocates exists from construction
    /// on.
    /// </summary>
    public void CleanUp()
    {
        m_MainPlayerBaseAttr = new BaseAttr();
        // The unlock counts are zeroed before the backpack is built because its size comes from
        // TotalBagSize, so the new backpack has 135 slots.
        m_oBagSizeYBUnLocked = 0;
        m_nWarehouseSizeUnLocked = 0;
        m_oBackPack = new CItemContainer(TotalBagSize);
        m_oEquipPack = new CItemContainer(8);
        m_TipItem = null;
        m_TipAuctionItem = null;
        m_OtherEquip = null;
        m_oTmpBackPack = new CItemContainer(20);
        m_ItemCtrl = null;
        m_EnterSceneCache = new PlayerEnterSceneCache();
        m_MountId = -1;
        m_FellowContainer = new FellowContainer();
        m_FellowPlayerEffect = false;
        m_FellowSkillCDTime = 0;
        // Allocates fifty skill slots, clears them with Array.Clear, then resets each through its
        // own CleanUp. CleanUpOwnSkillInfo repeats the per-slot reset later without reallocating.
        m_OwnSkillInfo = new OwnSkillData[50];
        Array.Clear(m_OwnSkillInfo, 0, 50);
        for (uint i = 0; i < 50; i++)
        {
            m_OwnSkillInfo[i].CleanUp();
        }
        m_MenPaiSkills = new List<int>();
        m_PassiveSkillList = new List<int>();
        m_CopySceneParam = new List<int>();
        m_TmpSkillInfo = new Dictionary<int, OwnSkillData>();
        m_nSkillPublicTime = 0;
        m_bIsCanPKLegal = false;

        // A fresh MONEY starts with every balance at zero. Code still holding the old Money object
        // will not see SetMoney calls made on the new one.
        m_Money = new PlayerData.MONEY();
        m_nVipCost = -1;

        m_ClientImpactInfo = new List<ClientImpactInfo>();
        m_ClientImpactInfo.Add(new ClientImpactInfo(11100, -1, true));

        m_ModelVisualID = -1;
        m_nPkModle = -1;
        m_StaminaCountDown = -1;
        m_nStealthLev = 0;
        m_MissionSortList = new List<MissionPriority>();

        m_AttrData = new RoleAttrData();
        m_AttrData.CleanUp();

        m_miniMapData = new MiniMapData();
        m_miniMapData.CleanUp();

        m_cardGameData = new CardGameData();
        m_cardGameData.CleanUp();

        m_realmData = new RealmData();
        m_skillRedPointManger = new SkillLevelUpRedPointManager();
        m_realmData.CleanUp();

        m_wingData = new WingData();
        m_wingData.CleanUp();

        m_lifeSkillData = new LifeSkillData();
        m_lifeSkillData.CleanUp();
        m_inlayData = new InlayData();
        m_inlayData.CleanUp();
        m_AutoEquip = new AutoEquipItem();

        m_StarSoulData = new StarSoulData();

        LastRequstPickUpTime = 0;
        m_CuiTiExp = 0;
        m_CuiTiLvl = 0;
        m_TatoolLvl = 0;
        m_SmeltBodyList = new List<SMDSmeltBody>();
        m_SmeltBodyElementList = new List<SMDSmeltBodyElement>();
        m_GodEquipStrengthenList = new List<SMDGodEquipStr>();
        m_ChatUrlPosition = Vector3.zero;
        m_ParentTranform = null;
        m_PetData = new PetData();
        m_PetSoulStoneData = new PetSoulStoneData();
        FlyData = new FlyData();
        m_AuctionData = new AuctionData();
        m_AuctionItemType = 0;
        m_AuctionUIControl = 0;
        m_SelStarSkyIndex = -1;

        m_honorData = new HonorData();
        m_honorData.CleanUp();

        m_pvpContestData = new PvPContestData();
        m_pvpContestData.CleanUp();

        m_ShopRefreshType = -1;
        m_ShopRefreshTime = -1;
        m_ShopCanRefreshByHand = false;
        m_ShopRefreshByHandMoneyType = -1;
        m_ShopRefreshByHandMoneyNum = 0;

        m_DimensionId = 0;
        m_ZhenFaData = new ZhenFaData();
        Poses = 0;

        m_CopySceneStage = 0;
        m_CurStorySceneId = -1;
        m_TeamShipData = new TeamShipData();

        m_TotalActivityNum = 0;
        m_SelectActivityItem = null;

        m_BloodData = new BloodData();

        m_IsShowGetPath = false;
        m_TipIsRight = false;
        m_WarehouseIndex = -1;

        m_CopyScenePass = 0;

        m_FunctionOpen = new byte[256];

        m_missionSectionData = new MissionSectionData();
        m_missionSectionData.ClearData();

        m_AvatarData = new AvatarData();

        m_VipLvl = 0;
        m_OldVipLvl = 0;
        m_PkValue = 0;
        m_ReducePkValueTime = 0;
        // Goes through the GuildFormationList setter, which stores the new empty list in the same
        // field.
        GuildFormationList = new List<int>();

        m_LastDeathTime = -1;
        m_KillerName = null;
        m_KillerGuid = 0;

        m_CopySceneId = 0;
        m_CopySceneLeftMillSecs = 0;
        m_CopySceneEvaluetion = -1;
        m_CopySceneUserParam = new List<int>();
        m_CSEvaluetionStage = 0;
        m_CurCopySceneEndTime = 0;
        m_CurCopySceneReliveTimes = 0;


        m_IsCompareSelf = false;
        m_IsAuctionTip = false;
        m_IsGuildWarehouse = false;
        m_ServerLevel = 0;
        m_WarehouseData = new WarehouseData();
        m_TreasureWarehouseData = new TreasureWarehouseData();
        m_PvpCamp = 1;

        m_IsChangeJobRedPoint = true;

        m_FriendTip = false;
        m_SilenceTime = 0;

        m_bIsShowMenuEffect = true;
        m_bIsCopySceneUI = false;

        m_EquipStrengthenLvl = new List<int>();
        m_EquipStrengthenExp = new List<int>();

        m_CacheActivityIds = new List<int>();

        m_copySceneEndData = new CopySceneEndData();
        m_copySceneEndData.CleanUp();

        m_WorldBossData = new WorldBossData();

        m_XiLianAttrValue = new List<int>();
        m_GodEngineryLvl = new List<int>();
        m_GodEngineryExp = new List<int>();

        m_bIsInMoneyCopyScene = false;

        m_ExpCSData = new ExpCSData();
        m_JuHunCSData = new JuHunCSData();
        m_QianFaMoKuData = new QianFaMoKuData();
        m_OpenLevelPanel = false;
        m_BrawlCSData = new BrawlCSData();
        ProcessingChangeJobLevel = 0;
        ProcessingChangeJobStage = 0;

        m_OCMinutes = 0;
        m_ArtifactData = new ArtifactData();

        // ClearEquipSuitStoneData already stores the new dictionary in m_EquipSuitStoneData. This
        // assignment writes the same object again.
        m_EquipSuitStoneData = ClearEquipSuitStoneData();

        RuneData = new RuneData();
        m_CurXiLianStrengthenEquip = -1;
        m_CurGodEngineryItemQuality = -1;
        m_CurGodEngineryId = -1;
        m_CurShenTongIndex = -1;
        m_CurSkillIndex = -1;

        GuildDinnerQuestionId = 0;
        GuildDinnerAnswerPlayerName = null;
        GuildDinnerAnswerPlayerNum = 0;

        m_curTowerId = -1;
        m_SLBossAllTime = 1;
        m_isTopRightAutoExitOnShow = false;

        // SetLvlGiftLimit, SetActRankData, SetBossInfo and SetFesGroupPoint call Clear on these
        // lists, so the lists must exist before those methods run.
        m_LvlGiftLimit = new List<int>();

        m_RankActData = new List<SMDRankActPlayerData>();
        m_BossInfo = new List<SMDSceneBossInfo>();
 
        m_FesGroupPointInfo = new List<SMDFesGroupPointInfo>();
        ScenePoint = 0;

        FocusOtherPlayer = new Obj_OtherPlayer();

        GuildLuckyPacketList = new List<SMDGuildLuckyPacket>();

        m_FlowerCount = 0;
        m_BombCount = 0;
        m_LastFlowerUseTime = 0;
        m_LastBombUseTime = 0;

        // The shen tong id list starts empty, so SetShenTongId has no slot to fill until
        // AddShenTongId has added entries.
        m_ShenTongId = new List<int>();

        m_VIPInvestData = new VIPInvestData();

        m_CreatePlayerRandomId = -1;
        m_YueKaStage = 0;
        m_bIsOnTowerGuide = false;

        m_CurKaiFuPaiHangIndex = -1;
        m_KaiFuPaiHang = new List<SMDKaiFuPaiHangRankData>();

        m_JuHunData = new JuHunData();
        m_CreateTime = 0;

        m_RechargeGiftTime = 0;

        m_IsOpenFuLi = false;

        m_IsOpenRecharge = false;

        m_IsOpenKaiFuPaiHang = false;

        m_IsOpenYuanBaoTouZi = false;

        m_IsOpenFesTouZiPlus = false;
        m_IsBuyFesTouzi = false;
        m_IsOpenYuanBaoTouZiPlus = false;

        bShowXingHunZhuanJingId = -1;

        IsGuildBlessTab = false;

        m_IsSLbossRecomm = false;

        m_bIsGotoCopySceneShop = false;
        // Stays empty until InitChangeShenTongInfo runs. GetShenTongList and both
        // SetChangeShenTongInfo overloads index into it and need that call first.
        m_ChangeShenTongInfo = new List<SMDChangeShenTongInfo>();
        m_OffLineReward = new SMDOfflineReward();

        m_ActiveChangeShenTongId = 0;
        m_CacheYunGouData = null;
        m_TianFuData = new TianFuData();

        m_OldStarCount = 0;
        NoMoreWarningYunaBaoBuyCount = false;
        m_GuildWarehouseIsShowMyEquip = false;
        m_TodayConsumption = 0;

        m_ShenShouData = new ShenShouData();
        m_TipShenShouEquipItem = null;
        m_ShenShouEquipItemCtrl = null;

        m_TipBenYuanItem = null;
        m_BenYuanItemCtrl = null;

        m_TipJieYuanItem = null;
        m_JieYuanItenCtrl = null;

        m_IsYueKaRedPoint = true;

        m_IsFindReward = true;
        m_RechargeAndConsume = 101;

        m_ActivityAvatarData = new ActivityAvatarData();
        m_ActivityAvatarData.Clear();

        m_EquipGhostData = new EquipGhostData();

        m_BenYuanData = new BenYuanData();

        m_LoginTime = 0;

        m_IsAvaterShop = false;

        m_IsHunLiAdd = false;

        m_LadderData = null;
        m_LadderMatchData = null;

        m_showTodayRechargeRedPoint = true;

        m_GuildWarehouseMoney = 0;

        m_LingBaoData = new LingBaoData();

        m_JieYuanData = new JieYuanData();

        m_JieSoulStoneData = new JieSoulStoneData();

        // Sixteen today-buy flags, all false.
        m_lstTodayBuyFlags = new bool[16];

        m_CacheChatInfo = null;

        // This goes through the BenYuanData property, so it must come after m_BenYuanData is
        // created above. Placed earlier, it would act on null or on the object from the previous
        // reset.
        BenYuanData.CleanUp();

        m_FuLiDaTingData = new FuLiDaTingData();

        m_OtherWorldData = new OtherWorldData();

        #region 红颜奇遇
        MemMarryName = "";

        MemMarryTime = -1;

        MemMarryType = -1;

        MyHunLiId = -1;

        HunLiId = -1;

        // Both newlywed slots get a fresh SMDMarryPlayerInfo with Guid -1 instead of null, so
        // readers can inspect them without a null check.
        XinRen_1 = new SMDMarryPlayerInfo();
        XinRen_1.Guid = -1;
        XinRen_1.Name = "";
        XinRen_2 = new SMDMarryPlayerInfo();
        XinRen_2.Guid = -1;
        XinRen_2.Name = "";
        // Resets the auto-property to 0, which is the page GetShenTongList reads next.
        ActiveChangeShenTongId = 0;

        MarryApplyList = new List<SMDMarryPlayerInfo>();

        HunLiPeopleMaxNum = 0;

        MarryBinKeList = new List<SMDMarryPlayerInfo>();

        PartnerDate = 0;

        PartnerGuid = -1;

        PartnerName = "";

        DivorceCD = 0;

        PartnerMenPai = 0;

        DuoMaoMaoSceneLowNum = 0;

        DuoMaoMaoSceneHighNum = 0;

        GuildDuoMaoMaoPoint = 0;

        GuildDuoMaoMaoLowTime = 0;

        GuildDuoMaoMaoHighTime = 0;

        BlessingExp = 0;

        BlessingLevel = 0;
        curBlessingExp = 0;

        Seal = false;
        SealCSData = new SealCSData();
        #endregion

        m_buyDailyProductStartTime = 0;

        WorldSealLevel = 1;

        m_PeiShiData = new PeiShiDatacs();


        m_ShenWangYouLeChangList = new List<bool>();

        m_XingHunData = new XingHunData();

        m_TeZhiItemCtrl = null;
        m_TeZhiItem = null;

        m_ChiJiData = new ChiJiData();
        m_ChiJiPlayerList = new List<ChiJiPlayerInfo>();
        m_ChiJiNextQuanId = -1;
        m_ChiJiNowQuanId = -1;
        m_ChiJiQuanTime = -1;
        m_ChiJiStageTime = -1;
        m_IsChiJiZhongDu = false;
        m_IsCanFly = false;

        m_EmotionData = new EmotionData();

        m_KuaFuActivityData = new KuaFuActivityData();

        m_ChaoFanXunBaoValue = -1;
        m_ChaoFanXunBaoStage = -1;

        m_RMBGiftRedPoint = true;
        m_RMBGiftRedPoint_0yuan = true;
        m_RMBGiftRedPoint_18yuan = true;

        m_XingZhangData = new XingZhangData();
        m_XingZhangData.CleanUp();

        m_IsGoToShop = false;

        m_StarSkyData = new StarSkyData();
    }

   public long BuyDailyProductStartTime
   {
      get { return m_buyDailyProductStartTime; }
      set { m_buyDailyProductStartTime = value; }
   }

   /// <summary>
   /// Public field behind TodayBuyFlags. CleanUp replaces it with sixteen false entries, and other
   /// code can write it directly.
   /// </summary>
   public bool[] m_lstTodayBuyFlags;

   public bool[] TodayBuyFlags
   {
      get
      {
         return m_lstTodayBuyFlags;
      }
   }

   bool m_showTodayRechargeRedPoint;

   public bool ShowTodayRechargeRedPoint
   {
      get { return m_showTodayRechargeRedPoint; }
      set { m_showTodayRechargeRedPoint = value; }
   }

   public void FillLadderMatchData(LGC_LadderMatchComplete vMsg)
   {
      // Builds a new LadderData on every call, so a reference fetched earlier from LadderMatchData
      // keeps the previous opponent. CleanUp sets this field to null, so LadderMatchData reads
      // null until the first call.
      m_LadderMatchData = new LadderData(vMsg.TargetServerName,
      vMsg.TargetName,
      vMsg.TargetProfession,
      vMsg.TargetHp,
      vMsg.TargetPlatformName,
      vMsg.TargetLvl,
      vMsg.TargetCombatPower,
      vMsg.TargetHeadPeiShiId);    
   }

   public void FillWorldCupData(GC_WorldCupData_Ret vMsg)
   {
      // The first message creates the object. Later messages update the existing object field by
      // field, so references handed out earlier by WorldCupData see the new match.
      if(m_WorldCupData == null)
      {
         m_WorldCupData = new WorldCupData(
         vMsg.MatchId,
         vMsg.Team1Id,
         vMsg.Team2Id,
         vMsg.BetTeam1PlayerCount,
         vMsg.BetTeam2PlayerCount,
         vMsg.BetDrawPlayerCount,
         vMsg.BetTeam1Rate,
         vMsg.BetTeam2Rate,
         vMsg.BetDrawRate,
         vMsg.BetTeam1WorldCupPoint,
         vMsg.BetTeam2WorldCupPoint,
         vMsg.BetDrawWorldCupPoint,
         vMsg.MatchBeginTime,
         vMsg.MaxBetPoint,
         vMsg.IsCanDraw,
         vMsg.LastMatchInfo);
      }
      else
      {
         // The message names map onto different property names here: BetTeam1PlayerCount becomes
         // Team1PlayerCount and LastMatchInfo becomes LastMatchData.
         m_WorldCupData.MatchId = vMsg.MatchId;
         m_WorldCupData.Team1Id = vMsg.Team1Id;
         m_WorldCupData.Team2Id = vMsg.Team2Id;
         m_WorldCupData.Team1PlayerCount = vMsg.BetTeam1PlayerCount;
         m_WorldCupData.Team2PlayerCount = vMsg.BetTeam2PlayerCount;
         m_WorldCupData.DrawPlayerCount = vMsg.BetDrawPlayerCount;
         m_WorldCupData.BetTeam1Rate = vMsg.BetTeam1Rate;
         m_WorldCupData.BetTeam2Rate = vMsg.BetTeam2Rate;
         m_WorldCupData.BetDrawRate = vMsg.BetDrawRate;
         m_WorldCupData.BetTeam1WorldCupPoint = vMsg.BetTeam1WorldCupPoint;
         m_WorldCupData.BetTeam2WorldCupPoint = vMsg.BetTeam2WorldCupPoint;
         m_WorldCupData.BetDrawWorldCupPoint = vMsg.BetDrawWorldCupPoint;
         m_WorldCupData.MatchBeginTime = vMsg.MatchBeginTime;
         m_WorldCupData.MaxBetPoint = vMsg.MaxBetPoint;
         m_WorldCupData.IsCanDraw = vMsg.IsCanDraw;
         m_WorldCupData.LastMatchData = vMsg.LastMatchInfo;
      }
   }

   public bool IsOnTowerGuide
   {
      get { return m_bIsOnTowerGuide; }
      set { m_bIsOnTowerGuide = value; }
   }

   List<ChiJiPlayerInfo> m_ChiJiPlayerList = new List<ChiJiPlayerInfo>();

   public List<ChiJiPlayerInfo> ChiJiPlayerList
   {
      get { return m_ChiJiPlayerList; }
      set { m_ChiJiPlayerList = value; }
   }

   int m_ChiJiNextQuanId;

   public int ChiJiNextQuanId
   {
      get { return m_ChiJiNextQuanId; }
      set { m_ChiJiNextQuanId = value; }
   }

   int m_ChiJiNowQuanId;

   public int ChiJiNowQuanId
   {
      get { return m_ChiJiNowQuanId; }
      set { m_ChiJiNowQuanId = value; }
   }

   long m_ChiJiStageTime;

   public long ChiJiStageTime
   {
      get { return m_ChiJiStageTime; }
      set { m_ChiJiStageTime = value; }
   }

   int m_ChiJiStageId;

   public int ChiJiStageId
   {
      get { return m_ChiJiStageId; }
      set { m_ChiJiStageId = value; }
   }

   long m_ChiJiQuanTime;

   public long ChiJiQuanTime
   {
      get { return m_ChiJiQuanTime; }
      set { m_ChiJiQuanTime = value; }
   }

   /// <summary>
   /// Merges a partial message. Each field is copied only when its Specified flag is set, so fields
   /// missing from vMsg keep their earlier values. It relies on the m_VIPInvestData object that
   /// CleanUp created.
   /// </summary>
   public void UpdateVIPInvestData(GC_VIPInvest_Ret vMsg)
   {
      if (vMsg.VIPInvestStartTimeSpecified)
      {
         m_VIPInvestData.VIPInvestStartTime = vMsg.VIPInvestStartTime;
      }
      if (vMsg.VIPInvestTypeSpecified)
      {
         m_VIPInvestData.VIPInvestType = vMsg.VIPInvestType;
      }
      if (vMsg.InvestTagsSpecified)
      {
         m_VIPInvestData.InvestTags = vMsg.InvestTags;
      }
      if (vMsg.RefreshTypeSpecified)
      {
         m_VIPInvestData.RefreshType = vMsg.RefreshType;
      }
      if (vMsg.ResidueInvestDaysSpecified)
      {
         m_VIPInvestData.ResidueInvestDays = vMsg.ResidueInvestDays;
      }
   }

   public MissionSectionData MissionSectionData
   {
      get
      {
         return m_missionSectionData;
      }
   }

   /// <summary>
   /// Builds a fresh dictionary with keys 0 to 10, each holding two EquipSetStone(0, 0, 0)
   /// placeholders. It stores the dictionary in m_EquipSuitStoneData and also returns it. Lists
   /// fetched earlier through GetEquipSuitStone belong to the old dictionary and stop tracking
   /// updates.
   /// </summary>
   public Dictionary<int, List<EquipSetStone>> ClearEquipSuitStoneData()
   {
      m_EquipSuitStoneData = new Dictionary<int, List<EquipSetStone>>();
      for (int i = 0; i < 11; i++)
      {
         List<EquipSetStone> stoneList = new List<EquipSetStone>();
         for (int j = 0; j < 2; j++)
         {
            //增加默认数据
            stoneList.Add(new EquipSetStone(0, 0, 0));
         }
         m_EquipSuitStoneData.Add(i, stoneList);
      }
      return m_EquipSuitStoneData;
   }

   /// <summary>
   /// 清除技能数据
   /// </summary>
   public void CleanUpOwnSkillInfo()
   {
      // Resets each slot of the current OwnSkillInfo array in place. Unlike CleanUp, it keeps the
      // same array, so if the setter has swapped in another array, that array is the one reset.
      for (int i = 0; i < OwnSkillInfo.Length; i++)
      {
         OwnSkillInfo[i].CleanUp();
      }
   }

   /// <summary>
   /// 是否有天仙副本的BUFF
   /// </summary>
   /// <returns></returns>
   public bool IsHaveTianQianBuff()
   {
      // Scans ClientImpactInfo in order and returns true at the first entry whose ImpactId is
      // 9998. It returns false for an empty list or when no entry matches.
      if (m_ClientImpactInfo.Count > 0)
      {
         for (int i = 0; i < m_ClientImpactInfo.Count; i++)
         {
            if (m_ClientImpactInfo[i].ImpactId == 9998)
            {
               return true;
            }
         }
      }
      return false;
   }

   /// <summary>
   /// 判断是否有经验加成
   /// </summary>
   public bool GetExtraExpRate(int nLevel, ref int nRate)
   {
      // nRate is zeroed first, so every false return also leaves nRate at 0. The server level is
      // read from GameManager.gameManager.PlayerDataPool rather than from this object's own field.
      nRate = 0;
      int nServerLevel = GameManager.gameManager.PlayerDataPool.ServerLevel;
      bool bHasExpRate = false;

      // Players below level 110 never get a rate from this table.
      if (nLevel >= 110)
      {
         // Only a positive gap counts, so a player at or above the server level gets no bonus. For
         // example, level 115 on server level 130 gives a gap of 15, and row 15 of
         // Tab_ServerLevelExpExtra is read.
         int nCheckLevel = nServerLevel - nLevel;
         if (nCheckLevel > 0)
         {
            Tab_ServerLevelExpExtra expCfg = DataInstance<Tab_ServerLevelExpExtra>.Instance.GetDataById(nCheckLevel);
            if (expCfg != null)
            {
               for (int i = 0; i < expCfg.ServerLevelLimitList.Count; i++)
               {
                  // Limits and rates are paired by position, and the loop stops when the rate list
                  // runs out.
                  if (i >= expCfg.ExtarRateList.Count) break;
                  // Limits of zero or below are skipped. The first limit that the server level has
                  // reached sets the rate. For example, with limits [140, 125], rates [20, 10] and
                  // server level 130, index 0 fails, index 1 matches, and nRate becomes 10.
                  if (expCfg.ServerLevelLimitList[i] > 0 && nServerLevel >= expCfg.ServerLevelLimitList[i])
                  {
                     nRate = expCfg.ExtarRateList[i];
                     bHasExpRate = true;
                     break;
                  }
               }
            }
         }
      }

      return bHasExpRate;
   }

   long m_YueKaStage = 0;

   /// <summary>
   /// 星钻终身卡阶段
   /// </summary>
   public long YueKaStage
   {
      get { return m_YueKaStage; }
      set
      {
         m_YueKaStage = value;
      }
   }

   /// <summary>
   /// Shen tong ids whose group is the id divided by 100. A -1 entry is a slot that SetShenTongId
   /// may fill. Only AddShenTongId makes the list longer.
   /// </summary>
   List<int> m_ShenTongId;
   /// <summary>
   /// 添加一个神通Id
   /// </summary>
   public void AddShenTongId(int ShenTongId)
   {
      m_ShenTongId.Add(ShenTongId);
   }

   /// <summary>
   /// First replaces every entry in the same group. Only if none matched does it put the id into
   /// the first -1 slot. For example, with [1201, -1, -1], input 1205 turns slot 0 into 1205, while
   /// 1302 fills slot 1. If no slot is -1 and no group matches, the id is not stored.
   /// </summary>
   public void SetShenTongId(int ShenTongId)
   {
      bool isAdd = true;
      for (int i = 0; i < m_ShenTongId.Count; i++)
      {
         if (m_ShenTongId[i] / 100 == ShenTongId / 100)
         {
            m_ShenTongId[i] = ShenTongId;
            isAdd = false;
         }
      }
      if (isAdd)
      {
         for (int i = 0; i < m_ShenTongId.Count; i++)
         {
            if (m_ShenTongId[i] == -1)
            {
               m_ShenTongId[i] = ShenTongId;
               break;
            }
         }
      }
   }

   /// <summary>
   /// 获取当前神通Id列表
   /// </summary>
   /// <returns></returns>
   public List<int> GetShenTongList()
   {
      // Returns the live ActiveSkill list of the active page, not a copy. It needs
      // InitChangeShenTongInfo to have supplied more than ActiveChangeShenTongId pages, or the
      // List indexer throws ArgumentOutOfRangeException.
      return m_ChangeShenTongInfo[ActiveChangeShenTongId].ActiveSkill;
   }

   #region 装备套装
   /// <summary>
   /// 填充装备套装数据
   /// </summary>
   /// <param name="vData"></param>
   public void FillEquipSuiStoneData(List<SMDSuitData> vData)
   {
      // Position i in vData is the component key, so entries past index 10 find no key and are
      // skipped. Stone j overwrites slot j of the existing list without growing it. Each
      // SuitStoneList may hold at most as many stones as the slot list, two after
      // ClearEquipSuitStoneData, or the indexer throws. Slots beyond the message's stones keep
      // their old Id and Level.
      for (int i = 0; i < vData.Count; i++)
      {
         SMDSuitData data = vData[i];
         if (m_EquipSuitStoneData.ContainsKey(i))
         {
            List<EquipSetStone> stoneList = m_EquipSuitStoneData[i];
            for (int j = 0; j < data.SuitStoneList.Count; j++)
            {
               SMDSuitStone stone = data.SuitStoneList[j];
               stoneList[j].Id = stone.ItemId;
               stoneList[j].Level = stone.Level;
            }
         }
      }
    }

   /// <summary>
   /// 更新套装装备数据
   /// </summary>
   /// <param name="nComponent"></param>
   /// <param name="nIndex"></param>
   /// <param name="vStone"></param>
   public void UpdateEquipSuitData(int nComponent, int nIndex, SMDSuitStone vStone)
   {
      // An unknown component or an out-of-range slot index is ignored silently. Otherwise the
      // stored EquipSetStone's Id and Level are overwritten in place, so lists returned by
      // GetEquipSuitStone see the change.
      if (m_EquipSuitStoneData.ContainsKey(nComponent))
      {
         List<EquipSetStone> stoneList = m_EquipSuitStoneData[nComponent];
         if (nIndex >= 0 && nIndex < stoneList.Count)
         {
            stoneList[nIndex].Id = vStone.ItemId;
            stoneList[nIndex].Level = vStone.Level;
         }
      }
   }

   /// <summary>
   /// 获取装备套装数据
   /// </summary>
   /// <param name="nComponent"></param>
   /// <returns></returns>
   public List<EquipSetStone> GetEquipSuitStone(int nComponent)
   {
      // Returns the stored list itself, so changes made by the caller alter the suit data. It
      // returns null for keys outside 0 to 10.
      if (m_EquipSuitStoneData.ContainsKey(nComponent))
      {
         return m_EquipSuitStoneData[nComponent];
      }
      return null;
   }

    /// <summary>
    /// 获取装备洗练属性
    /// </summary>
    /// <param name="nComponent"></param>
    /// <returns></returns>
    public List<int> GetXiLianAttr(int nComponent)
   {
      // Always returns 4 values, one for each attribute block. Values are stored in blocks of 11
      // components, so component 2 reads indices 2, 13, 24 and 35. Indices outside the stored
      // list give 0.
      List<int> values = new List<int>();
      for (int i = 0; i < 4; i++)
      {
         int value = 0;
         if ((nComponent + i*11) < m_XiLianAttrValue.Count && (nComponent + i*11) >= 0)
         {
            value = m_XiLianAttrValue[nComponent + i*11];
         }
         values.Add(value);
      }
      return values;
   }
    #endregion

    #region 增加礼包领取次数数据填充
   /// <summary>
   /// 领取礼包时间限制等级
   /// </summary>
    List<int> m_LvlGiftLimit;

    public List<int> GetLvlGiftLimitList()
    {
        // Returns the live list, which SetLvlGiftLimit refills in place.
        return m_LvlGiftLimit;
    }

    public int GetLvlGiftLimit(int nIndex)
    {
        // Returns -1 for any index outside the list, including every index while the list is still
        // empty after CleanUp.
        if(nIndex >= 0 && nIndex < m_LvlGiftLimit.Count)
        {
            return m_LvlGiftLimit[nIndex];
        }
        return -1;    
    }

    public void SetLvlGiftLimit(List<int> LvlGiftLimit)
    {
        // Copies the given entries into the list created by CleanUp instead of keeping
        // LvlGiftLimit. A null argument makes AddRange throw ArgumentNullException after the old
        // entries are already cleared.
        m_LvlGiftLimit.Clear();
        m_LvlGiftLimit.AddRange(LvlGiftLimit);
    }
    #endregion

    #region 填充boss信息

    List<SMDSceneBossInfo> m_BossInfo;

    public void SetBossInfo(List<SMDSceneBossInfo> SceneBossData)
    {
        // Clears and refills in place, so lists returned earlier by GetSceneBoss show the new
        // bosses.
        m_BossInfo.Clear();
        m_BossInfo.AddRange(SceneBossData);
    }

    public List<SMDSceneBossInfo> GetSceneBoss()
    {
        return m_BossInfo;
    }
    #endregion

    #region 填充积分信息

    List<SMDFesGroupPointInfo> m_FesGroupPointInfo;

    public void SetFesGroupPoint(List<SMDFesGroupPointInfo> SceneBossData)
    {
        // Same clear-and-refill pattern as SetBossInfo. GetFesGroupPoint returns the same live
        // list.
        m_FesGroupPointInfo.Clear();
        m_FesGroupPointInfo.AddRange(SceneBossData);
    }

    public List<SMDFesGroupPointInfo> GetFesGroupPoint()
    {
        return m_FesGroupPointInfo;
    }
    #endregion

    #region 活动排行榜
   List<SMDRankActPlayerData> m_RankActData;

   public void SetActRankData(List<SMDRankActPlayerData> RankActData)
   {
      // Replaces the contents but keeps the list object created by CleanUp.
      m_RankActData.Clear();
      m_RankActData.AddRange(RankActData);

   }

   public SMDRankActPlayerData GetActRankData(int nIndex)
   {
      // Returns null for any index outside the current ranking.
      if (nIndex >= 0 && nIndex < m_RankActData.Count)
      {
         return m_RankActData[nIndex];
      }
      return null;
   }
   #endregion

   long m_FreeRunesTreasureTime = 0;

   public long FreeRunesTreasureTime
   {
      get { return m_FreeRunesTreasureTime; }
      set { m_FreeRunesTreasureTime = value; }
   }

   public int ScenePoint
   {
      get
      {
         return m_ScenePoint;
      }

      set
      {
         m_ScenePoint = value;
      }
   }

   #region 开服排行

   public List<SMDKaiFuPaiHangRankData> GetKaiFuPaiHangRank()
   {
      return m_KaiFuPaiHang;
   }

   public void SetKaiFuPaiHangRank(List<SMDKaiFuPaiHangRankData> vAllRank)
   {
      // Clears and refills the list created by CleanUp. GetKaiFuPaiHangRank returns that same list
      // object.
      m_KaiFuPaiHang.Clear();
      m_KaiFuPaiHang.AddRange(vAllRank);
   }

   public void UpdateKaiFuPaiHangRank(SMDKaiFuPaiHangRankData vRank, int nIndex)
   {
      // Only replaces an existing entry. An out-of-range index is ignored and cannot append.
      if (nIndex >= 0 && nIndex < m_KaiFuPaiHang.Count)
      {
         m_KaiFuPaiHang[nIndex] = vRank;
      }
   }

   #endregion
   public int CreatePlayerRandomId
   {
      get
      {
         return m_CreatePlayerRandomId;
      }

      set
      {
         m_CreatePlayerRandomId = value;
      }
   }
   int roleCount;
   public int RoleCount
   {
      get
      {
         return roleCount;
      }
      set
      {
         roleCount = value;
      }
   }
   public JuHunData JuHunData
   {
      get
      {
         return m_JuHunData;
      }
      set
      {
         m_JuHunData = value;
      }
   }

   public ShenShouData ShenShouData
   {
      get
      {
         return m_ShenShouData;
      }

      set
      {
         m_ShenShouData = value;
      }
   }


   public void FillActivityAvatarData(GC_ActivityAvatar_Ret vMsg)
   {
      // Partial update in the same way as UpdateVIPInvestData: only fields flagged as specified
      // overwrite the existing ActivityAvatarData, and the others keep their values.
      if (vMsg.LevelSpecified)
      {
         m_ActivityAvatarData.ActivityAvatarLevel = vMsg.Level;
      }
      if (vMsg.ExpSpecified)
      {
         m_ActivityAvatarData.ActivityAvatarExp = vMsg.Exp;
      }
      if (vMsg.CurActiveAvatarIDSpecified)
      {
         m_ActivityAvatarData.CurActiveActivityAvatarId = vMsg.CurActiveAvatarID;
      }
   }

   public long LoginTime
   {
      get { return m_LoginTime; }

      set { m_LoginTime = value; }
   }

   public long VipTime
   {
      get { return m_VipTime; }

      set { m_VipTime = value; }
   }

   long m_TodayConsumption;

   public long TodayConsumption
   {
      get { return m_TodayConsumption; }
      set { m_TodayConsumption = value; }
   }

   #region 祝福系数

   private int m_BlessingLevel;

   public int BlessingLevel
   {
      get { return m_BlessingLevel; }
      set { m_BlessingLevel = value; }
   }

   long m_curBlessingExp;

   public long curBlessingExp
   {
      get { return m_curBlessingExp; }
      set { m_curBlessingExp = value; }
   }

   long m_BlessingExp;

   public long BlessingExp
   {
      get { return m_BlessingExp; }
      set { m_BlessingExp = value; }
   }
   #endregion
   private bool m_Seal;

   public bool Seal
   {
      get { return m_Seal; }
      set { m_Seal = value; }
   }

   private int m_WorldSealLevel;

   public int WorldSealLevel
   {
      get { return m_WorldSealLevel; }
      set { m_WorldSealLevel = value; }
   }

   SealCSData m_SealCSData;

   public SealCSData SealCSData
   {
      get { return m_SealCSData; }
      set { m_SealCSData = value; }
   }

   EmotionData m_EmotionData;

   public EmotionData EmotionData
   {
      get { return m_EmotionData; }
   }

   KuaFuActivityData m_KuaFuActivityData;

   public KuaFuActivityData KuaFuActivityData
   {
      get { return m_KuaFuActivityData; }
   }

   int m_ChaoFanXunBaoValue;

   public int ChaoFanXunBaoValue
   {
      get { return m_ChaoFanXunBaoValue; }
      set { m_ChaoFanXunBaoValue = value; }
   }

    int m_ChaoFanXunBaoStage;

   public int ChaoFanXunBaoStage
   {
      get { return m_ChaoFanXunBaoStage; }
      set { m_ChaoFanXunBaoStage = value; }
   }

   //星钻商城红点开关
    bool m_RMBGiftRedPoint;
    public bool RMBGiftRedPoint
   {
      get { return m_RMBGiftRedPoint; }
      set { m_RMBGiftRedPoint = value; }
   }

   //星钻商城红点开关_18
   bool m_RMBGiftRedPoint_18yuan;
   public bool RMBGiftRedPoint_18yuan
   {
      get { return m_RMBGiftRedPoint_18yuan; }
      set { m_RMBGiftRedPoint_18yuan = value; }
   }

   //星钻商城红点开关_0
   bool m_RMBGiftRedPoint_0yuan;
   public bool RMBGiftRedPoint_0yuan
   {
      get { return m_RMBGiftRedPoint_0yuan; }
      set { m_RMBGiftRedPoint_0yuan = value; }
   }

   public List<GCWorldCupShopData> WorldCupShopData
   {
      get
      {
         return m_WorldCupShopData;
      }

      // Copies value's items into the existing list instead of storing value. A null value
      // therefore throws ArgumentNullException from AddRange, and a list fetched earlier from the
      // getter stays current.
      set
      {
         m_WorldCupShopData.Clear();
         m_WorldCupShopData.AddRange(value);
      }
   }

   public List<SMDWorldCupRankUnit> WorldCupRankList
   {
      get
      {
         return m_WorldCupRankList;
      }

      set
      {
         m_WorldCupRankList.Clear();
         m_WorldCupRankList.AddRange(value);
      }
   }

   public List<GCWorldCupRankReward> WorldCupRankRewardList
   {
      get
      {
         return m_WorldCupRankReward;
      }

      set
      {
         m_WorldCupRankReward.Clear();
         m_WorldCupRankReward.AddRange(value);
      }
   }

   public List<GCWorldCupRankReward> WorldCupItemUseList
   {
      get { return m_WorldCupItemUseList; }

      set
      {
         m_WorldCupItemUseList.Clear();
         m_WorldCupItemUseList.AddRange(value);
      }
   }

   public int WorldCupRank
   {
      get { return m_WorldCupRank; }
      set { m_WorldCupRank = value; }
   }

   public int WorldCupRankPoint
   {
      get
      {
         return m_WorldCupRankPoint;
      }

      set
      {
         m_WorldCupRankPoint = value;
      }
   }

   public bool WorldCupHotGameRedPoint { get; set; }
    
   public List<SMDJingXiXianGouUnit> JingXiXianGouData
   {
      get { return m_JingXiXianGouData; }
         
      set {
         m_JingXiXianGouData.Clear();
         m_JingXiXianGouData.AddRange(value);
      }
   }
   public  List<SMDTianDaoShengYuanRank> TianDaoShengYuanRank
   {
      get { return m_TianDaoShengYuanRank; }
      set {
         m_TianDaoShengYuanRank.Clear();
         m_TianDaoShengYuanRank.AddRange(value);
      }
   }
   public List<SMDRandomShopData> RandomShopData
   {
      get { return m_RandomShopData; }
      set {
         m_RandomShopData.Clear();
         m_RandomShopData.AddRange(value);
      }
   }
   public List<SMDRandomShopData> LimitShopInfo
   {
      get { return m_LimitShopInfo; }
      set {
         m_LimitShopInfo.Clear();
         m_LimitShopInfo.AddRange(value);
      }
   }

   public List<SMDRandomShopData> PurchaseInfo
   {
      get { return m_PurchaseInfo; }
      set {
         m_PurchaseInfo.Clear();
         m_PurchaseInfo.AddRange(value);
      }
   }
   public List<int> CurPur
   {
      get { return m_CurPur; }
      set {
         m_CurPur.Clear();
         m_CurPur.AddRange(value);
      }
   }
   public bool IsCanFly
   {
      get
      {
         return m_IsCanFly;
      }
      set
      {
         m_IsCanFly = value;
      }
   }

   // 货币
   public class MONEY
   {
      /// <summary>
      /// Number of balance slots. Valid type indexes run from 0 to 41, and each accessor below
      /// checks against this bound.
      /// </summary>
      private const int MaxMoneyType = 42;

      /// <summary>
      /// One balance per currency, indexed by the integer value of MONEYTYPE.
      /// </summary>
      private long[] m_nMoney;

      public MONEY()
      {
         m_nMoney = new long[MaxMoneyType];
         // The loop writes 0 into each slot, which is the value a new long array already holds.
         for (int i = 0; i < MaxMoneyType; i++)
         {
            m_nMoney[i] = 0;
         }
      }

      public long GetMoney_Money()
      {
         // This getter returns the full long. Most other getters here cast the stored long to int.
         return GetMoneyByType(MONEYTYPE.Money);
      }

      public int GetMoney_Chivalrous()
      {
         return (int)GetMoneyByType(MONEYTYPE.Chivalrous);
      }

      public int GetMoney_TeamMoney()
      {
         return (int)GetMoneyByType(MONEYTYPE.TeamMoney);
      }

      public int GetMoney_YuanBao()
      {
         return (int)GetMoneyByType(MONEYTYPE.YuanBao);
      }

      public int GetMoney_CopySceneScore()
      {
         return (int)GetMoneyByType(MONEYTYPE.CopySceneScore);
      }

      public int GetMoney_BindMoney()
      {
         return (int)GetMoneyByType(MONEYTYPE.BindMoney);
      }

      public int GetMoney_Sense()
      {
         return (int)GetMoneyByType(MONEYTYPE.Sense);
      }

      public int GetMoney_Vitality()
      {
         return (int)GetMoneyByType(MONEYTYPE.Vitality);
      }

      public int GetMoney_CardScore()
      {
         return (int)GetMoneyByType(MONEYTYPE.CardScore);
      }

      public int GetMoney_MaxVitality()
      {
         // This value is not stored in the balance array. It is looked up by MenPai * 100 + Level,
         // so MenPai 2 at level 45 reads row 245 of Tab_PlayerLevelAttr. It returns 0 when the row
         // is missing.
         int nLevelAttrId = GameManager.gameManager.PlayerDataPool.AttrData.MenPai * 100 + GameManager.gameManager.PlayerDataPool.AttrData.Level;
         Tab_PlayerLevelAttr levelAttr = DataInstance<Tab_PlayerLevelAttr>.Instance.GetDataById(nLevelAttrId);
         if (levelAttr != null)
         {
            return levelAttr.MaxVitality;
         }
         return 0;
      }

      public int GetMoney_Arena()
      {
         return (int)GetMoneyByType(MONEYTYPE.Arena);
      }

      public int GetMoney_Pvp()
      {
         return (int)GetMoneyByType(MONEYTYPE.Pvp);
      }

      public int GetMoney_PetPoint()
      {
         return (int)GetMoneyByType(MONEYTYPE.PetPoint);
      }

      public int GetMoney_GuildContribution()
      {
         return (int)GetMoneyByType(MONEYTYPE.GuildContribution);
      }

      public int GetMoney_BindYuanBao()
      {
         return (int)GetMoneyByType(MONEYTYPE.BindYuanBao);
      }

      public int GetMoney_RuneSpar()
      {
         return (int)GetMoneyByType(MONEYTYPE.RuneSpar);
      }

      public int GetMoney_RuneExp()
      {
         return (int)GetMoneyByType(MONEYTYPE.RuneExp);
      }

      public int GetMoney_JuHunExp()
      {
         return (int)GetMoneyByType(MONEYTYPE.JuHunExp);
      }

      public int GetMoney_JuHunStone()
      {
         return (int)GetMoneyByType(MONEYTYPE.JuHunStone);
      }

      public int GetMoney_JuHunSpar()
      {
         return (int)GetMoneyByType(MONEYTYPE.JuHunSpar);
      }

      public int GetMoney_WorldCupPoint()
      {
         return (int)GetMoneyByType(MONEYTYPE.WorldCupPoint);
      }

      public int GetMoney_LingGong()
      {
         return (int)GetMoneyByType(MONEYTYPE.LingGong);
      }

      public int GetMoney_LingYu()
      {
         return (int)GetMoneyByType(MONEYTYPE.LingYu);
      }

      public int GetMoney_LingBaoPointPurple()
      {
         return (int)GetMoneyByType(MONEYTYPE.LingBaoPointPurple);
      }

      public int GetMoney_LingBaoPointOrange()
      {
         return (int)GetMoneyByType(MONEYTYPE.LingBaoPointOrange);
      }

      public int GetMoney_LingBaoPointRed()
      {
         return (int)GetMoneyByType(MONEYTYPE.LingBaoPointRed);
      }

      public int GetMoney_LingBaoPointGold()
      {
         return (int)GetMoneyByType(MONEYTYPE.LingBaoPointGold);
      }

      public int GetMoney_JieYuanPoint()
      {
         return (int)GetMoneyByType(MONEYTYPE.JieYuanPoint);
      }

      public int GetMoney_GongChengPoint()
      {
         return (int)GetMoneyByType(MONEYTYPE.GongChengPoint);
      }

      public int GetMoney_ChiJiPoint()
      {
         return (int)GetMoneyByType(MONEYTYPE.ChiJiPoint);
      }

      public int GetMoney_YiLuoZhanJingPoint()
      {
         return (int)GetMoneyByType(MONEYTYPE.YiLuoZhanJingPoint);
      }

      public void SetMoney(MONEYTYPE nType, long nValue)
      {
         // Only type indexes 0 to 41 are written, and each write fires UpdateMoney. An
         // out-of-range type is dropped with no event and no error, and several balances set in a
         // row fire one event each.
         if ((int)nType > -1 && (int)nType < MaxMoneyType)
         {
            m_nMoney[(int)nType] = nValue;
            CEventManager.Instance.FireEvent(EEventType.UpdateMoney);
         }
      }

      private long GetMoneyByType(MONEYTYPE nType)
      {
         // Returns 0 for an index outside 0 to 41, so an unknown type reads the same as a real
         // zero balance.
         if ((int)nType > -1 && (int)nType < MaxMoneyType)
         {
            return m_nMoney[(int)nType];
         }
         return 0;
      }

      /// <summary>
      /// Public int overload with the same bound check. It returns the full long without any cast.
      /// </summary>
      public long GetMoneyByType(int nType)
      {
         if (nType > -1 && nType < MaxMoneyType)
         {
            return m_nMoney[nType];
         }
         return 0;
      }

      public bool CanDelMoney(MONEYTYPE eType, long nDel)
      {
         // A zero or negative cost returns false; it is never treated as free.
         if (nDel <= 0)
         {
            return false;
         }
         if (eType != MONEYTYPE.BindYuanBao)
         {
            // For other types the balance must be at least nDel: a balance of 100 allows 100 but
            // not 101.
            if (nDel > GetMoneyByType((int)eType))
            {
               return false;
            }
         }
         else
         {
            // 绑定元宝不足时由元宝补足
            long nLeft = GetMoneyByType((int)MONEYTYPE.BindYuanBao) - nDel;
            // The bind balance alone covers the cost. For example, bind 80 against a cost of 50
            // leaves nLeft at 30 and returns true.
            if (nLeft >= 0)
            {
               return true;
            }
            // nLeft is the shortfall as a negative number, so adding it to YuanBao tests whether
            // YuanBao covers the rest. With bind 30 and YuanBao 50, a cost of 70 gives nLeft -40
            // and 50 - 40 = 10, so true. A cost of 100 gives -70 and 50 - 70 = -20, so false.
            if (GetMoneyByType((int)MONEYTYPE.YuanBao) + nLeft < 0)
            {
               return false;
            }
            return true;
         }
         return true;
      }
   }
}
