/*
 * Keeps every open window in one of seven name-keyed dictionaries, one per UI type, each tied to
 * its own root transform under rootObj. Through these dictionaries it shows, caches, hides or
 * recycles windows. ShowUI resolves an id to UIPathData and counts a pending open in
 * m_dicWaitLoad. It then either reuses a live or cached window or queues an asset load, and
 * DoAddUI finishes the open by consuming that count, attaching the logic registered for the window
 * name, parenting the object and setting its panel depths. Pop windows form a back stack: opening
 * one hides the others into m_dicCacheUI or destroys them while pushing their ids, and a normal
 * close pops and reopens the previous id. Awake must run first, because the static entry points
 * read the singleton it sets; the rest of the class holds label, sprite, colour and attribute-text
 * helpers.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Games.GlobeDefine;
using System;
using System.Collections;
using System.Linq;
using ixlavo.hotfix;
using ixlavo.main;
using Files.UI;

public partial class UIManager : ComponentBase
{
	/// <summary>
	/// Callback for LoadItem. It receives the instantiated prefab and the caller's param unchanged,
	/// handed over by DoLoadUIItem.
	/// </summary>
	public delegate void OnLoadUIItemDelegate(GameObject resItem, object param1);

    /// <summary>
    /// Callback for ShowUI and the close paths. bSuccess is whether DoAddUI ended with a window
    /// object. param is the params array given to ShowUI, or the one given to a close when
    /// RunCacheUI reopens an earlier window.
    /// </summary>
    public delegate void OnOpenUIDelegate(bool bSuccess, object[] param);

	/// <summary>
	/// Window names whose logic type DoAddUI adds as an ordinary Unity component. GetTypeByName
	/// checks this map before m_dicUILogic_ex.
	/// </summary>
	private Dictionary<string, System.Type> m_dicUILogic = null;
    /// <summary>
    /// Window names whose logic is created through ComponetFactory and ticked every frame. Keys
    /// must equal the instantiated object's name, because DoAddUI looks them up by curWindow.name.
    /// </summary>
    private Dictionary<string, System.Type> m_dicUILogic_ex = null;

    /// <summary>
    /// Layer roots below rootObj, one per UIPathData.UIType. DoAddUI parents each new window under
    /// the root of its type. Story and death windows switch other roots off and on.
    /// </summary>
    public Transform BaseUIRoot;
	private Transform PopUIRoot;
	private Transform StoryUIRoot;
	private Transform TipUIRoot;
	private Transform MenuPopUIRoot;
	private Transform MessageUIRoot;
	private Transform DeathUIRoot;

    // store some opened windows
    private Dictionary<string, GameObject> m_dicTipUI;
    /// <summary>
    /// Live windows per type, keyed by UIPathData name. ShowUI, DoAddUI, GetUIDictByType and the
    /// close paths all pick the dictionary from uiType. A window recorded under one type cannot be
    /// found or closed under another.
    /// </summary>
    private Dictionary<string, GameObject> m_dicBaseUI;
    private Dictionary<string, GameObject> m_dicPopUI;
    private Dictionary<string, GameObject> m_dicStoryUI;
    private Dictionary<string, GameObject> m_dicMenuPopUI;
    private Dictionary<string, GameObject> m_dicMessageUI;
    private Dictionary<string, GameObject> m_dicDeathUI;
    /// <summary>
    /// Hidden windows kept for reuse instead of being recycled. ShowUI moves an entry back into its
    /// type dictionary when that name is opened again; while IsLowIOS is true the cache is
    /// bypassed.
    /// </summary>
    private Dictionary<string, GameObject> m_dicCacheUI;
    /// <summary>
    /// Pending-open count per window name. ShowUI adds one and CloseUI subtracts one, while DoAddUI
    /// drops the whole key. A window arriving after its key is gone is recycled.
    /// </summary>
    private Dictionary<string, int> m_dicWaitLoad;

    /// <summary>
    /// Names pushed by AddMask, whose count IsFilterInput subtracts from the open sub-window count.
    /// Duplicates are kept, and RemoveMask removes one occurrence at a time.
    /// </summary>
    private List<string> m_SubUIMask;
    /// <summary>
    /// Id of the last pop window passed to ShowUI. It is the key for the tab and clicked-equipment
    /// records below.
    /// </summary>
    public int m_CurUIId = -1;
    /// <summary>
    /// Components ticked by Update through ProcessUpdate. AddUIComponentBase keeps this list free
    /// of duplicates.
    /// </summary>
    private List<ComponentBase> m_UiComponents;

    private static bool m_UnloadBundle = false;
	private static bool m_UnloadItemBundle = false;
	private static List<string> m_itemBundleNameList = new List<string>();
    /// <summary>
    /// Back stack of pop ids destroyed while another pop opened. RunCacheUI pops it on a normal
    /// close to reopen the previous window.
    /// </summary>
    public Stack<int> m_CacheLastUIIds;
    /// <summary>
    /// Saved tab index per pop id, written and read for m_CurUIId.
    /// </summary>
    public Dictionary<int, int> m_CacheLastUIInfo;
    /// <summary>
    /// Saved clicked-equipment value per pop id.
    /// </summary>
    public Dictionary<int, long> m_CacheLastUIEquipList;

    /// <summary>
    /// Fills both name-to-type maps. Dictionary.Add throws ArgumentException on a repeated key, so
    /// a duplicate name stops registration partway. Each key must match the window object's name
    /// and also its UIPathData name, because RemoveComponentBase resolves the type through
    /// GetTypeByName with the path name.
    /// </summary>
    private void RegisterUILogic()
    {
        m_dicUILogic_ex.Add("LoginUI", typeof(LoginUI));
        m_dicUILogic_ex.Add("PlacardUI", typeof(PlacardUI));
        m_dicUILogic_ex.Add("CardGamePanelRoot", typeof(CardGamePanel));
        m_dicUILogic_ex.Add("RealmPanelRoot", typeof(RealmPanel));
		m_dicUILogic_ex.Add("TattooUI", typeof(TattooPanel));  //纹身
		m_dicUILogic_ex.Add("DiamondCompoundUI", typeof(DiamondCompoundPanel));  // 镶嵌宝石
		m_dicUILogic_ex.Add("MainPlayPropertyRoot", typeof(MainPlayerPropertyPanel));
        m_dicUILogic_ex.Add("EquipDecomposePanel", typeof(EquipDecomposePanel));  //分解装备
        m_dicUILogic_ex.Add("UIOfflineReward", typeof(UIOfflineReward));//领取离线经验和登录奖励
        m_dicUILogic_ex.Add("WingUI", typeof(WingPanel));
        m_dicUILogic_ex.Add("UnLockNewFuWenPanel", typeof(UnLockNewFuWenPanel));
        m_dicUILogic_ex.Add("baoxiangShow", typeof(baoxiang));
        m_dicUILogic_ex.Add("SectionRewardPanel", typeof(SectionRewardPanel)); //段位

        m_dicUILogic_ex.Add("EndStory", typeof(EndStoryUILogic));
        m_dicUILogic_ex.Add("MiniMapPanel", typeof(MiniMapPanel)); // 小地图
        m_dicUILogic_ex.Add("SelectSceneMirror", typeof(UISelectSceneMirror));
        m_dicUILogic_ex.Add("ShiLiZhanMapPanel", typeof(ShiLiZhanMapPanel)); //世界地图
        m_dicUILogic_ex.Add("TowerUI", typeof(TowerPanel));
        m_dicUILogic_ex.Add("FuLi", typeof(FuLiPanel));
        m_dicUILogic_ex.Add("TowerCountDownEnterPanel", typeof(TowerCountDownEnterPanel));

        m_dicUILogic_ex.Add("AchievementNotify", typeof(AchievementNotify));
        m_dicUILogic_ex.Add("AchvItemClickMenuPanel", typeof(AchvItemClickMenuPanel));
        m_dicUILogic_ex.Add("OppoPrivilegeUI", typeof(OppoPrivilegeUI));
        m_dicUILogic_ex.Add("FreeViewUI", typeof(FreeViewCameraLogic));
        m_dicUILogic_ex.Add("PveCopyEndUI", typeof(PveCopyEndUI));
        m_dicUILogic_ex.Add("HelpTipsUI", typeof(HelpTipsUI));
        m_dicUILogic_ex.Add("TipStarPicture", typeof(PopTipStarPicture));

        m_dicUILogic_ex.Add("JieYuanMainUI", typeof(JieYuanMainUI));
        m_dicUILogic_ex.Add("JieYuanSuitUI", typeof(JieYuanSuitUI));
        m_dicUILogic_ex.Add("JieYuanDecomposeUI", typeof(JieYuanDecomposeUI));
        m_dicUILogic_ex.Add("JieYuanLevelUpUI", typeof(JieYuanLevelUpUI));
        m_dicUILogic_ex.Add("JieYuanAttrSource", typeof(JieYuanAttrSource));
        m_dicUILogic_ex.Add("JieYuanLevelUpSource", typeof(JieYuanLevelUpSource));
        m_dicUILogic_ex.Add("JieSoulPanel", typeof(JieSoulStoneUILogic));

        m_dicUILogic_ex.Add("JingXiXianGouUI", typeof(JingXiXianGouUI));
        m_dicUILogic_ex.Add("JingXiXianGouUnit", typeof(JingXiXianGouUnit));
        m_dicUILogic_ex.Add("FuLiDaTing", typeof(FuLiDaTingPanel));

        m_dicUILogic_ex.Add("BenYuanMainUI", typeof(BenYuanMainUI));
        m_dicUILogic_ex.Add("BenYuanStepUpUI", typeof(BenYuanStepUpUI));
        m_dicUILogic_ex.Add("BenYuanLevelUpUI", typeof(BenYuanQiangHuaPanel));
        m_dicUILogic_ex.Add("BenYuanSellUI", typeof(BenYuanSellUI));

        m_dicUILogic_ex.Add("LingBaoLevelUp", typeof(LingBaoLevelUp));
        m_dicUILogic_ex.Add("LingBaoQiLing", typeof(LingBaoQiLing));
        m_dicUILogic_ex.Add("LingBaoDecompose", typeof(LingBaoDecompose));

        //帮派
        m_dicUILogic_ex.Add("CreateGuild", typeof(CreatGuildPanel));
        m_dicUILogic_ex.Add("GuildChooseUI", typeof(GuildChooseTabUI));
        m_dicUILogic_ex.Add("GuildUI", typeof(GuildListPanel));
        m_dicUILogic_ex.Add("DonationPanel", typeof(DonationPanel));       //捐赠
        m_dicUILogic_ex.Add("GuildBoss", typeof(GuildBossUI));
        m_dicUILogic_ex.Add("GuildFormationUpgrade", typeof(GuildFormationUpgradeUI));
        m_dicUILogic_ex.Add("GuildHornUI", typeof(GuildHornUI));
        m_dicUILogic_ex.Add("GuildMemberPopTip", typeof(GuildMemberPopTip));
        m_dicUILogic_ex.Add("GuildLuckyPacket", typeof(GuildLuckyPacketUI));
        m_dicUILogic_ex.Add("GuildBattleWSUI", typeof(GuildBattleWSUI));
        m_dicUILogic_ex.Add("GuildBattleEndUI", typeof(GuildBattleEndUILogic));
        m_dicUILogic_ex.Add("TipBangCreator", typeof(GuildCretorTip));
        m_dicUILogic_ex.Add("GuildDonateTipUI", typeof(TemporaryDonateTipPanel));
        m_dicUILogic_ex.Add("TemporaryAttrPanel", typeof(GuildTemporaryAttrPanel));

        m_dicUILogic_ex.Add("DiamondMainUI", typeof(DiamondMainUI));

        m_dicUILogic_ex.Add("TipItem", typeof(PopTipItem));
        m_dicUILogic_ex.Add("TipEquip", typeof(TipEquip));
        m_dicUILogic_ex.Add("TipEquipCompare", typeof(TipEquipCompare));
        m_dicUILogic_ex.Add("TipJuHun", typeof(TipJuHunItem));
        m_dicUILogic_ex.Add("TipBenYuanEquip", typeof(TipBenYuanEquip));
        m_dicUILogic_ex.Add("TipBenYuanEquipCompare", typeof(TipBenYuanEquipCompare));
        m_dicUILogic_ex.Add("TipBenYuanItem", typeof(TipBenYuanItem));
        m_dicUILogic_ex.Add("TipJieYuanEquip", typeof(TipJieYuanEquip));
        m_dicUILogic_ex.Add("TipJieYuanEquipCompare", typeof(TipJieYuanEquipCompare));
        m_dicUILogic_ex.Add("TipJieYuanItem", typeof(TipJieYuanItem));
        m_dicUILogic_ex.Add("TipSellItem", typeof(TipSellItemUILogic));
        m_dicUILogic_ex.Add("TipShenShouItem", typeof(TipShenShouItem));
        m_dicUILogic_ex.Add("TipStrMsg", typeof(PopStrMsg));
        m_dicUILogic_ex.Add("TipSuiCong", typeof(TipSuiCong));
        m_dicUILogic_ex.Add("TipPkState", typeof(TipPkState));
        m_dicUILogic_ex.Add("TipInvite", typeof(TipInvite));
        m_dicUILogic_ex.Add("TipGetSkill", typeof(TipGetSkillLogic));
        m_dicUILogic_ex.Add("TipHuanYing", typeof(TipHuanYingLogic));
        m_dicUILogic_ex.Add("TipUp", typeof(TipUILogic));
        m_dicUILogic_ex.Add("TipXingZhangEquip", typeof(TipXingZhangEquip));
        m_dicUILogic_ex.Add("TipXingZhangEquipCompare", typeof(TipXingZhangEquipCompare));
        m_dicUILogic_ex.Add("TipXingZhangItem", typeof(TipXingZhangItem));

        m_dicUILogic_ex.Add("ChiJiMainUI", typeof(ChiJiMainUI));
        m_dicUILogic_ex.Add("ChiJiEndUI", typeof(ChiJiEndUI));
        m_dicUILogic_ex.Add("ChiJiRankUI", typeof(ChiJiRankUI));
        m_dicUILogic_ex.Add("ChiJiMap", typeof(KuaFuChiJiMapPanel));  //世界地图
        m_dicUILogic_ex.Add("PkModeChange", typeof(PkModeChangeUI));
        m_dicUILogic_ex.Add("TianDaoShengYuanDropBox", typeof(TianDaoShengYuanDropBox));
        m_dicUILogic_ex.Add("TianDaoShengYuanRank", typeof(TianDaoShengYuanRank));
        m_dicUILogic_ex.Add("TianDaoShengYuan", typeof(TianDaoShengYuanPanel));
        m_dicUILogic_ex.Add("PvPContestPanel", typeof(PvPContestPanel));
        m_dicUILogic_ex.Add("XingZhangFavUI", typeof(XingZhangFavUI));
        m_dicUILogic_ex.Add("XingZhangFavBagUI", typeof(XingZhangFavBagUI));
        m_dicUILogic_ex.Add("AddOrDelFriendPanel", typeof(AddOrDelPanelLogic));
        m_dicUILogic_ex.Add("FriendUI", typeof(FriendPanel));
        m_dicUILogic_ex.Add("BossCopyScene", typeof(BossCopyScene));
        m_dicUILogic_ex.Add("DailyRechargePanel", typeof(DailyRechargeLogic));
        m_dicUILogic_ex.Add("MoDuoPanel", typeof(MoDuoDSLogic));
        m_dicUILogic_ex.Add("wish", typeof(Wish));
        m_dicUILogic_ex.Add("StarSoulRoll", typeof(NewStarSoulRoll));
        m_dicUILogic_ex.Add("BossShutUI", typeof(BossShutUILogic));
        m_dicUILogic_ex.Add("GetNewStarSoulUI", typeof(GetNewStarSoulUILogic));
        m_dicUILogic_ex.Add("FireWorksTip", typeof(BuyFireWorksTips));
        m_dicUILogic_ex.Add("ActivityQuestionUI", typeof(ActivityQuestion));
        m_dicUILogic_ex.Add("WishPlus", typeof(wishPlus));
        m_dicUILogic_ex.Add("BloodCulture", typeof(BloodCultureLogic));
        m_dicUILogic_ex.Add("XianYuMainPanel", typeof(XianYuMainPanel));
        m_dicUILogic_ex.Add("TouZiMainPanel", typeof(InvestMainPanel));
        m_dicUILogic_ex.Add("SpringFestivalPanel", typeof(SpringFestivalMainPanel));
        m_dicUILogic_ex.Add("MergeActivity", typeof(MergeActivityPanel));
        m_dicUILogic_ex.Add("JuLingEnterPanel", typeof(JuLingCopySceneEnterPanel));
        m_dicUILogic_ex.Add("InBossCopyScene", typeof(BossCopySceneInfo));
        m_dicUILogic_ex.Add("CsShop", typeof(CsShop));
        m_dicUILogic_ex.Add("TipExchangeShopItem", typeof(TipExchangeShopItem));
        m_dicUILogic_ex.Add("TipBuyCopySceneCount", typeof(TipBuyCopySceneCountLogic));
        m_dicUILogic_ex.Add("NewStarSoulUI", typeof(NewStarSoulUIControl));
        m_dicUILogic_ex.Add("ZhuanJingBagUI", typeof(ZhuanJingFenJieBagLogic));
        m_dicUILogic_ex.Add("TipResetZhuanJing", typeof(TipResetZhuanJing));
        m_dicUILogic_ex.Add("TeZhiQiangHuaUI", typeof(TeZhiQiangHuaUI));
        m_dicUILogic_ex.Add("TeZhiFenJieUI", typeof(TeZhiFenJieUILogic));
        m_dicUILogic_ex.Add("TeZhiBagUI", typeof(TeZhiBagUILogiccs));
        m_dicUILogic_ex.Add("TipTeZhiSkillItem", typeof(TipTeZhiSkillItem));
        m_dicUILogic_ex.Add("TipTeZhiItem", typeof(TipTeZhiItem));
        m_dicUILogic_ex.Add("TipTeZhiEquipCompare", typeof(TipTeZhiEquipCompare));
        m_dicUILogic_ex.Add("TipTeZhEquip", typeof(TipTeZhiEquip));
        m_dicUILogic_ex.Add("TipNewStarSoulEquip", typeof(TipNewStarSoulEquip));
        m_dicUILogic_ex.Add("TeZhiSkillTip", typeof(TeZhiSkillTip));
        m_dicUILogic_ex.Add("TeZhiMaxLvlTip", typeof(TeZhiMaxLvlTipcs));
        m_dicUILogic_ex.Add("TeZhiFenJieTip", typeof(TeZhiFenJieTip));
        m_dicUILogic_ex.Add("TeZhiBaseAttrTip", typeof(TeZhiBaseAttrTip));
        m_dicUILogic_ex.Add("NewStarSoulTeZhiAttrTip", typeof(NewTeZhiAttrTip));
        m_dicUILogic_ex.Add("NewStarSoulBaseAttrTip", typeof(NewStarSoulBaseAttrTip));
        m_dicUILogic_ex.Add("TempLeavePanel", typeof(TempLeavePanel));
        m_dicUILogic_ex.Add("NewAuctionUI", typeof(NewAuctionUIControl));
        m_dicUILogic_ex.Add("NewAuctionBuyTip", typeof(NewAuctionBuyTip));
        m_dicUILogic_ex.Add("NewAuctionItemTip", typeof(NewAuctionItemTip));
        m_dicUILogic_ex.Add("TipAuctionPassword", typeof(TipAuctionPassword));
        m_dicUILogic_ex.Add("DealRecordPanel", typeof(RealRecordPanelLogic));
        m_dicUILogic_ex.Add("TipStoneEffect", typeof(TipStoneEffect));
        m_dicUILogic_ex.Add("NewActivityUI", typeof(ActivityUIControl));
        m_dicUILogic_ex.Add("ActivityAvatarUI", typeof(ActivityAvatarUI));
		m_dicUILogic_ex.Add("WeekPlanUI", typeof(WeekPlanUILogic));
        m_dicUILogic_ex.Add("TipGotoGuaJi", typeof(TipGotoOffLineCard));
        m_dicUILogic_ex.Add("TipActivity", typeof(PopTipActivity));
        m_dicUILogic_ex.Add("TipRecharge", typeof(TipRecharge));
        m_dicUILogic_ex.Add("ActivityStepRewardUI", typeof(ActivityStepRewardUILogic));
        m_dicUILogic_ex.Add("SkillLevelUpRoot", typeof(SkillTabCtrlLogic)); //技能升级界面
        m_dicUILogic_ex.Add("SevenGiftPanel", typeof(SevenGiftPanel));
        m_dicUILogic_ex.Add("WorldBossUI", typeof(WorldBossUILogic));
        m_dicUILogic_ex.Add("TreasureUI", typeof(TreasureUI));
        m_dicUILogic_ex.Add("TreasureShowPanel", typeof(TreasureShowPanel));
        m_dicUILogic_ex.Add("VIPMainPanel", typeof(VIPMainPanel));
        m_dicUILogic_ex.Add("FirstRechargePanel", typeof(FirstRecharge));
        m_dicUILogic_ex.Add("VipRenew", typeof(VipRenew));
        m_dicUILogic_ex.Add("TipJuHunZH", typeof(TipJuHunZhaoHuan));
        m_dicUILogic_ex.Add("TipJunSaoDang", typeof(TipSaoDangByJh));
        m_dicUILogic_ex.Add("ShenShouUI", typeof(ShenShouUIRoot));
        m_dicUILogic_ex.Add("TipPetEquip", typeof(TipPetEquip));
        m_dicUILogic_ex.Add("TipPetEquipCompare", typeof(TipPetEquipCompare));
        m_dicUILogic_ex.Add("RuneUI", typeof(RuneControlUILogic));
        m_dicUILogic_ex.Add("TipRuneItem", typeof(TipRuneItem));
        m_dicUILogic_ex.Add("ExpBlessing", typeof(ExpBlessing));
        m_dicUILogic_ex.Add("LevelSeal", typeof(LevelSeal));
        m_dicUILogic_ex.Add("FlowerUI", typeof(FlowerMainUI));

        m_dicUILogic_ex.Add("PeiShiUI", typeof(PeiShiUILogic));
        m_dicUILogic_ex.Add("TipHuLing", typeof(TipHuLing));

        m_dicUILogic_ex.Add("OpenFunctionUI", typeof(OpenFunctionUILogic));
        m_dicUILogic_ex.Add("TipFuncPer", typeof(TipFuncPer));
        m_dicUILogic_ex.Add("TipTreasurePalce", typeof(TipTreasurePlace));

        m_dicUILogic_ex.Add("RankUI", typeof(RankUILogic));
		m_dicUILogic_ex.Add("WorldServerUI", typeof(WorldServerUIControlcs));
        m_dicUILogic_ex.Add("TipWorldServer", typeof(TipWorldServer));
        m_dicUILogic_ex.Add("QianFaRank", typeof(QianFaRankUILogic));
        m_dicUILogic_ex.Add("LadderMatchUI", typeof(LadderUIControl));
        m_dicUILogic_ex.Add("LadderSmallResUI", typeof(LadderSmallResUILogic));
        m_dicUILogic_ex.Add("Target_Ladder", typeof(LadderTargetUILogic));
        m_dicUILogic_ex.Add("TipLadderMission", typeof(TipLadderMission));
        m_dicUILogic_ex.Add("YunGouUI", typeof(YunGouUILogic));
        m_dicUILogic_ex.Add("RosefinchUI", typeof(RosefinchUILogic));
        m_dicUILogic_ex.Add("LastYunGouGfitUI", typeof(LastYunGouGiftUILogic));
        m_dicUILogic_ex.Add("GameSetUpUI", typeof(GameSetUpLogic));
        m_dicUILogic_ex.Add("YingYanRoot", typeof(YingYanUILogic));
        m_dicUILogic_ex.Add("YingYanStartRoot", typeof(YingYanStartLogic));
        m_dicUILogic_ex.Add("MemoryChallengeUI", typeof(MemoryChallengeLogic));
        m_dicUILogic_ex.Add("Form_Prison_Puzzle", typeof(PuzzleLogic));
        m_dicUILogic_ex.Add("CopyScenEnterUI", typeof(CopySceneEnterControlLogic));
        m_dicUILogic_ex.Add("TipMopUp", typeof(TipMopUpLogic));
        m_dicUILogic_ex.Add("MopUpUI", typeof(MopUpUILogic));
        m_dicUILogic_ex.Add("KingStart", typeof(KingStartLogic));
        m_dicUILogic_ex.Add("KingMoBaiUI", typeof(KingMoBaiUILogic));
        m_dicUILogic_ex.Add("DanMuUI", typeof(DanMuUILogic));
        m_dicUILogic_ex.Add("PlayerDetail", typeof(PlayerDetailLogic));
        m_dicUILogic_ex.Add("Otherplayer", typeof(OtherPlayerPropertyUILogic));
        m_dicUILogic_ex.Add("CombatUpUI", typeof(CombatUpLogic));
        m_dicUILogic_ex.Add("BloodZY", typeof(BloodZYLogic));

        m_dicUILogic_ex.Add("TipEmotion", typeof(TipEmotion));

        m_dicUILogic_ex.Add("ArtifactUI", typeof(ArtifactUILogic));
        m_dicUILogic_ex.Add("GetArtifactUI", typeof(GetNewArtifactUILogic));
        m_dicUILogic_ex.Add("SpecialFittingUI", typeof(SpecialFittingUILogic));
        m_dicUILogic_ex.Add("SelectRoleRoot", typeof(SelectRoleUILogic));
        m_dicUILogic_ex.Add("UIBag", typeof(UIBagCtrl));  //bag
        m_dicUILogic_ex.Add("Team", typeof(TeamRootUILogic));
        m_dicUILogic_ex.Add("GoToCopySceneUI", typeof(GoToCopySceneUILogic));
        m_dicUILogic_ex.Add("ChangeMenPaiUI", typeof(ChangeMenPaiUILogic));
        m_dicUILogic_ex.Add("ChangeMenPaiEndUI", typeof(ChangeMenPaiEndUILogic));
        m_dicUILogic_ex.Add("TipPopImpact", typeof(PopTipImpact));
        m_dicUILogic_ex.Add("TipGotoWorldBoss", typeof(TipGotoWorldBossUILogic));
        m_dicUILogic_ex.Add("FittingUI", typeof(FittingMainLogic));
        m_dicUILogic_ex.Add("UITemBag", typeof(UITmpBagCtrl));
        m_dicUILogic_ex.Add("TipItemBatchUsed", typeof(PopBatchUsed));
        m_dicUILogic_ex.Add("NoLimitUI", typeof(NoLimitUILogic));
        m_dicUILogic_ex.Add("GetNewPetMountUI", typeof(GetNewPetMountUILogic));
        m_dicUILogic_ex.Add("PetCriticalUI", typeof(PetCriticalUILogic));
        m_dicUILogic_ex.Add("PetUI", typeof(PetTabCtrlLogic));
        m_dicUILogic_ex.Add("TipShengLingSpecialItem", typeof(TipShengLingSpecialItem));
        m_dicUILogic_ex.Add("TipShengLingSKillItem", typeof(TipShengLingSkillItem));
        m_dicUILogic_ex.Add("ShengLingCopySceneUI", typeof(ShengLingCopySceneUILogic));
        m_dicUILogic_ex.Add("TipShengLingDropBox", typeof(TipShengLingDropBox));
        m_dicUILogic_ex.Add("StarSoulUIRoot", typeof(StarSoulUILogic));
        m_dicUILogic_ex.Add("TipEquipTunShi", typeof(TipEquipTunShi));
        m_dicUILogic_ex.Add("TipStarSoulMessage", typeof(TipStarSoulMessageLogic));
        m_dicUILogic_ex.Add("TipStarSoulSkill", typeof(TipStarSoulSkill));
        m_dicUILogic_ex.Add("BinKeGuanLi", typeof(BinKeGuanLi));
		m_dicUILogic_ex.Add("DiJieYinYuan", typeof(DiJieYinYuan));
		m_dicUILogic_ex.Add("JieChuGuanXi", typeof(JieChuGuanXi));
		m_dicUILogic_ex.Add("JieHunLiuCheng", typeof(JieHunLiuCheng));
		m_dicUILogic_ex.Add("MarryAskPanel", typeof(AskMarryPanel));
		m_dicUILogic_ex.Add("MarryHongNiang", typeof(HongNiangPanel));
		m_dicUILogic_ex.Add("MarryJiNianRi", typeof(MarryJiNianRi));
		m_dicUILogic_ex.Add("MarryMainUI", typeof(MarryMainUI));
		m_dicUILogic_ex.Add("MarryYaoQing", typeof(MarryYaoQingPanel));
		m_dicUILogic_ex.Add("MarryYuYue", typeof(MarryYuYuePanel));
		m_dicUILogic_ex.Add("WoMenJieHunBa", typeof(WoMenJieHunBa));
		m_dicUILogic_ex.Add("WuNvUI", typeof(WuNvUI));
		m_dicUILogic_ex.Add("XinHunDaJi", typeof(XinHunDaJi));
		m_dicUILogic_ex.Add("YuYueChengGong", typeof(YuYueChengGong));
		m_dicUILogic_ex.Add("FindTwicePanel", typeof(FindTwicePanel));
		m_dicUILogic_ex.Add("MissionRoot", typeof(MissionLogic));
		m_dicUILogic_ex.Add("ItemMissionRoot", typeof(ItemMissionLogic));
		m_dicUILogic_ex.Add("NpcDialogRoot", typeof(NpcDialogLogic));
        m_dicUILogic_ex.Add("NpcDialogUI", typeof(MissionDialogue));

		m_dicUILogic_ex.Add("KaiFuPaiHangUI", typeof(KaiFuActivityUI));

        m_dicUILogic_ex.Add("StarAttribute", typeof(StarAttribute));
        m_dicUILogic_ex.Add("EquipSource", typeof(EquipSource));
        m_dicUILogic_ex.Add("DiamondAttribute", typeof(DiamondAttribute));
		m_dicUILogic_ex.Add("ShouHuRenewUI", typeof(ShouHuRenew));
		m_dicUILogic_ex.Add("ShouHuChange", typeof(ShouHuChange));

		m_dicUILogic_ex.Add("GuildWarehouseUI", typeof(GuildWarehousePanel));  // 帮派仓库
        m_dicUILogic_ex.Add("GuildWarehouseMustItem", typeof(GuildWarehouseMustItem));
        m_dicUILogic_ex.Add("ChangeJobSkillTip", typeof(ChangeJobSkillTip));  // 天赋技能转职界面
		m_dicUILogic_ex.Add("ZhuanZhiUI", typeof(ChangeJobLogic));

		m_dicUILogic_ex.Add("HunGeTips", typeof(HunGeTips));
		m_dicUILogic_ex.Add("MingGeTips", typeof(MingGeTips));

		m_dicUILogic_ex.Add("ShopTabLogic", typeof(ShopTabLogic));
		m_dicUILogic_ex.Add("SelectGiftsPanel", typeof(SelectGiftPanel));
		m_dicUILogic_ex.Add("BuyGiftPanel", typeof(BuyGiftPanel));

		// These entries alone go into m_dicUILogic, so DoAddUI adds them as plain Unity components
		// instead of creating them through ComponetFactory.
		m_dicUILogic.Add("SealCopyScene", typeof(LevelSealCopySceneEnterPanelLogic));
		m_dicUILogic.Add("GMPanel", typeof(GMPanelLogic));
        m_dicUILogic_ex.Add("NewMainUI", typeof(NewMianUIControlLogic));
        m_dicUILogic_ex.Add("TipEnterCopyScene", typeof(TipEnterCopySceneUILogic));

        m_dicUILogic_ex.Add("VipProbation", typeof(VipProbation));
        m_dicUILogic_ex.Add("GodEngineryTips", typeof(GodengineryTips));

        m_dicUILogic_ex.Add("GuideRoot", typeof(GuideLogic));
        m_dicUILogic_ex.Add("BloodShowByMission", typeof(BloodShowUI));
        m_dicUILogic_ex.Add("BloodTips", typeof(BloodTips));
        m_dicUILogic_ex.Add("BrawlCSUI", typeof(BrawlCSUI));
        m_dicUILogic_ex.Add("FirstRechargeTip", typeof(FirstRechargeTip));
        m_dicUILogic_ex.Add("ExpCSUI", typeof(ExpCSUI));
		m_dicUILogic_ex.Add("UILoading", typeof(LoadingWindow));
		m_dicUILogic_ex.Add("VIPexpires", typeof(VipExpiresPanel));
		m_dicUILogic_ex.Add("VipActivate", typeof(VipActivatePanel));
        m_dicUILogic_ex.Add("TipChangeName", typeof(ChangeNameUILogic));
        m_dicUILogic_ex.Add("SkillTips", typeof(SkillTips));
        m_dicUILogic_ex.Add("MessageBox", typeof(MessageBoxLogic));
        m_dicUILogic_ex.Add("LoadingEffect", typeof(LoadingEffectLogic));
        m_dicUILogic_ex.Add("LevelUpLabel", typeof(LevelUpLabelLogic));
        m_dicUILogic_ex.Add("PlayerExpRoot", typeof(PlayerExpLogic));
        m_dicUILogic_ex.Add("Relive", typeof(RelifeUILogic));
        m_dicUILogic_ex.Add("ShowFunctionUI", typeof(ShowFunctionUI));
        m_dicUILogic_ex.Add("UIEquipRing", typeof(UIEquipRing));
        m_dicUILogic_ex.Add("XingZhangMainUI", typeof(XingZhangMainUILogic));
        m_dicUILogic_ex.Add("yaoqianshu", typeof(YaoQianShuPanel));
        m_dicUILogic_ex.Add("StarSkyAttribute", typeof(StarSkyLevelAttr));
        m_dicUILogic_ex.Add("StarSkyTunShi", typeof(StarSkyTunShi));
    }

    /// <summary>
    /// Checks the plain map first, then the factory map. It returns null when the name is in
    /// neither, and RemoveComponentBase treats that as nothing to remove.
    /// </summary>
    public System.Type GetTypeByName(string windowName)
    {
        System.Type ttype = null;

        m_dicUILogic.TryGetValue(windowName, out ttype);
        if (null == ttype)
        {
            m_dicUILogic_ex.TryGetValue(windowName, out ttype);
        }

        return ttype;
    }


    /// <summary>
    /// Read by CheckSopThreeTip. While this is true, CloseAllTipUI leaves the window named
    /// SophisticationThree open.
    /// </summary>
    public bool HaveSopThreeTipPanel
    {
        set { haveSopThreeTipPanel = value; }
        get { return haveSopThreeTipPanel; }
    }

    private bool haveSopThreeTipPanel = false;
    /// <summary>
    /// 加载的资源引用计数
    /// </summary>
    public Dictionary<string, int> DicWaitLoad
    {
        // GetAcitiveUILayer reads this and returns null while any entry is pending and guide
        // filtering is on.
        get { return m_dicWaitLoad; }
    }

    ///获取当前的唯一实例
    public static UIManager Instance()
    {
		// This is null until Awake runs and again after OnDestroy. Static helpers that dereference
		// m_instance without a check need Awake to have run first.
		return m_instance;
    }

	/// <summary>
	/// Lets another object install a different UIManager as the shared instance. Awake overwrites
	/// it with the component being awakened.
	/// </summary>
	public static void SetInstance(UIManager uimanager)
	{
		m_instance = uimanager;
	}

	private static UIManager m_instance = null;
	// gc interval
	private const int GCCollectTime = 1;
    /// <summary>
    /// Seconds accumulated by Update. Once the total passes one second, the pop dictionary is
    /// checked and the total is set back to zero.
    /// </summary>
    private float m_TotalTime;
    private float m_TotalTime_Check;
	/// <summary>
	/// Counters for GCAfterOneSceond: calls since the last collection, and the Time.time of that
	/// collection.
	/// </summary>
	private int nCountGC = 0;
	private float fTimeLastGC = 0f;

	/// <summary>
	/// Forwards only exceptions to NGUIDebug, message first and then stack trace; every other log
	/// type is dropped.
	/// </summary>
	private void LogCallBack(string condition, string stackTrace, UnityEngine.LogType type)
	{
		if (type == UnityEngine.LogType.Exception)
		{
			NGUIDebug.Log(condition);
			NGUIDebug.Log(stackTrace);
		}
	}

    /// <summary>
    /// Builds every collection and registers the logic types before any window can open. It then
    /// finds each layer root under rootObj or creates it.
    /// </summary>
    public override void Awake()
    {
        m_UiComponents = new List<ComponentBase>();
        m_dicUILogic = new Dictionary<string, System.Type>();
        m_dicTipUI = new Dictionary<string, GameObject>();
        m_dicBaseUI = new Dictionary<string, GameObject>();
        m_dicPopUI = new Dictionary<string, GameObject>();
        m_dicStoryUI = new Dictionary<string, GameObject>();
        m_dicMenuPopUI = new Dictionary<string, GameObject>();
        m_dicMessageUI = new Dictionary<string, GameObject>();
        m_dicDeathUI = new Dictionary<string, GameObject>();
        m_dicCacheUI = new Dictionary<string, GameObject>();
        m_dicWaitLoad = new Dictionary<string, int>();
        m_CacheLastUIInfo = new Dictionary<int, int>();
        m_CacheLastUIEquipList = new Dictionary<int, long>();
        m_CacheLastUIIds = new Stack<int>();
        m_SubUIMask = new List<string>();

        #region 代码保持UI加载引用计数

        // m_dicWaitLoad and both type maps are created again here, so RegisterUILogic fills fresh,
        // empty maps.
        m_dicWaitLoad = new Dictionary<string, int>();
		m_dicUILogic = new Dictionary<string, System.Type>();
		m_dicUILogic_ex = new Dictionary<string, System.Type>();

		RegisterUILogic();
		#endregion

		m_dicTipUI.Clear();
		m_dicBaseUI.Clear();
		m_dicPopUI.Clear();
		m_dicStoryUI.Clear();
		m_dicMenuPopUI.Clear();
		m_dicMessageUI.Clear();
        m_dicDeathUI.Clear();
        m_dicCacheUI.Clear();
        m_CacheLastUIInfo.Clear();
        m_CacheLastUIEquipList.Clear();
        m_UiComponents = new List<ComponentBase>();

        m_instance = this;

		// A root is reused when rootObj already has a child of that name. A created root is put on
		// layer 5, Unity's built-in UI layer; the same pattern repeats for each of the seven
		// roots.
		BaseUIRoot = rootObj.transform.Find("BaseUIRoot");
		if (null == BaseUIRoot)
		{
			BaseUIRoot = AddObjToRoot("BaseUIRoot").transform;
            BaseUIRoot.gameObject.layer = 5;
		}

		PopUIRoot = rootObj.transform.Find("PopUIRoot");
		if (null == PopUIRoot)
		{
			PopUIRoot = AddObjToRoot("PopUIRoot").transform;
            PopUIRoot.gameObject.layer = 5;
		}
		StoryUIRoot = rootObj.transform.Find("StoryUIRoot");
		if (null == StoryUIRoot)
		{
			StoryUIRoot = AddObjToRoot("StoryUIRoot").transform;
            StoryUIRoot.gameObject.layer = 5;
		}
		TipUIRoot = rootObj.transform.Find("TipUIRoot");
		if (null == TipUIRoot)
		{
			TipUIRoot = AddObjToRoot("TipUIRoot").transform;
            TipUIRoot.gameObject.layer = 5;
		}
		MenuPopUIRoot = rootObj.transform.Find("MenuPopUIRoot");
		if (null == MenuPopUIRoot)
		{
			MenuPopUIRoot = AddObjToRoot("MenuPopUIRoot").transform;
            MenuPopUIRoot.gameObject.layer = 5;
		}
		MessageUIRoot = rootObj.transform.Find("MessageUIRoot");
		if (null == MessageUIRoot)
		{
			MessageUIRoot = AddObjToRoot("MessageUIRoot").transform;
            MessageUIRoot.gameObject.layer = 5;
		}
		DeathUIRoot = rootObj.transform.Find("DeathUIRoot");
		if (null == DeathUIRoot)
		{
			DeathUIRoot = AddObjToRoot("DeathUIRoot").transform;
            DeathUIRoot.gameObject.layer = 5;
		}


		// All seven roots start active. Story and death windows later turn some of them off.
		BaseUIRoot.gameObject.SetActive(true);
		TipUIRoot.gameObject.SetActive(true);
		PopUIRoot.gameObject.SetActive(true);
		StoryUIRoot.gameObject.SetActive(true);
		MenuPopUIRoot.gameObject.SetActive(true);
		MessageUIRoot.gameObject.SetActive(true);
		DeathUIRoot.gameObject.SetActive(true);

		// Keeps the whole UI hierarchy across scene loads, so roots and windows outlive scene
		// changes until Reset recycles them.
		DontDestroyOnLoad(rootObj);

		m_instance = this;

		// HpRedFlashEffectUILogic
		Transform hpEffectTr = rootTransform.Find("Camera/HpEffect");
		if (hpEffectTr != null)
		{
            ComponentBase comp = ComponetFactory.Inst.CheckAndCreateComponent<HpRedFlashEffectUILogic>(hpEffectTr.gameObject);
			AddUIComponentBase(comp);
		}
        // Null when rootObj carries no TweenHelper.
        tweenHelper = rootObj.GetComponent<TweenHelper>();
	}

	/// <summary>
	/// Clears the singleton, so static entry points find no instance after this object is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		m_instance = null;
	}

    private TweenHelper tweenHelper;

    public override void Update()
    {
        // Pop bookkeeping runs only when the accumulated frame time passes one second. Component
        // ticking further down runs every frame.
        m_TotalTime += Time.deltaTime;
        if (m_TotalTime > 1f)
        {
            if (NewMianUIControlLogic.Instance != null)
            {
                // The work below needs the main UI logic to exist and at least one pop entry to be
                // recorded. So the main UI is restored here only when stale entries are pruned
                // down to zero.
                if (m_dicPopUI.Count > 0)
                {
                    List<string> DelNameList = new List<string>();

                    // Collects entries whose window Unity reports as destroyed. Removal waits
                    // until after the loop, because a Dictionary cannot change while it is being
                    // enumerated.
                    Dictionary<string, GameObject>.Enumerator itr = m_dicPopUI.GetEnumerator();
                    while (itr.MoveNext())
                    {
                        string name = itr.Current.Key;
                        if (itr.Current.Value != null && !itr.Current.Value.Equals(null))
                        {
                            continue;
                        }
                        DelNameList.Add(name);
                    }

                    for (int i = 0; i < DelNameList.Count; i++)
                    {
                        m_dicPopUI.Remove(DelNameList[i]);
                    }

                    //主界面是否关闭
                    if (m_dicPopUI.Count == 0)
                    {
                        ///关闭主界面
                        NewMianUIControlLogic.Instance.m_bIsClose = true;
                        NewMianUIControlLogic.Instance.m_bIsTweenEnd = true;
                        // Camera.main may lack ImageEffect_BlurBox, so the component is checked
                        // before it is disabled.
                        ImageEffect_BlurBox imageEffect = Camera.main.GetComponent<ImageEffect_BlurBox>();

                        if (imageEffect)
                            imageEffect.enabled = false;

						// Once every recorded pop has turned out destroyed, listeners are told to
						// show the main UI and to hide the logo animation.
						CEventManager.Instance.FireEvent(EEventType.UI_ON_SHOW_MAINUI);
						CEventManager.Instance.FireEvent(EEventType.UI_HIDE_MAIN_LOGO_ANIM);

                    }
                    else if (NewMianUIControlLogic.Instance.m_bIsClose == false && NewMianUIControlLogic.Instance.m_bIsTweenEnd == true)
                    {
                        // If pops remain while the main UI is marked open and its tween has ended,
                        // the main UI is hidden again by moving it off screen.
                        CloseMainUIByMove();
                    }
                }

            }

            // The total is reset to zero rather than reduced by one second, so the next check
            // comes at least a second later whatever the overshoot was.
            m_TotalTime = 0;
        }

        // Ticks every registered component each frame. Null slots are skipped, not removed.
        for (int i = 0; i < m_UiComponents.Count; i++)
        {
            if (m_UiComponents[i] != null)
            {
                m_UiComponents[i].ProcessUpdate();
            }
        }
    }

	#region Task
	/// <summary>
	/// Forgets every recorded and cached window, the tab and equipment records and the back stack.
	/// It then recycles each child of every layer root through the asset manager, whether or not
	/// that child was recorded.
	/// </summary>
	public void Reset()
	{
		m_dicTipUI.Clear();
		m_dicBaseUI.Clear();
		m_dicPopUI.Clear();
		m_dicStoryUI.Clear();
		m_dicMenuPopUI.Clear();
		m_dicMessageUI.Clear();
        m_dicDeathUI.Clear();
        m_dicCacheUI.Clear();
        m_CacheLastUIInfo.Clear();
        m_CacheLastUIEquipList.Clear();
        m_CacheLastUIIds.Clear();

		if (null != BaseUIRoot)
		{
			foreach (Transform tr in BaseUIRoot)
			{
				DestroyUI("", tr.gameObject);
			}
		}
		if (null != TipUIRoot)
		{
			foreach (Transform tr in TipUIRoot)
			{
				DestroyUI("", tr.gameObject);
			}
		}

		if (null != PopUIRoot)
		{
			foreach (Transform tr in PopUIRoot)
			{
				DestroyUI("", tr.gameObject);
			}
		}

		if (null != StoryUIRoot)
		{
			foreach (Transform tr in StoryUIRoot)
			{
				DestroyUI("", tr.gameObject);
			}
		}

		if (null != MenuPopUIRoot)
		{
			foreach (Transform tr in MenuPopUIRoot)
			{
				DestroyUI("", tr.gameObject);
			}
		}

		if (null != MessageUIRoot)
		{
			foreach (Transform tr in MessageUIRoot)
			{
				DestroyUI("", tr.gameObject);
			}
		}

		if (null != DeathUIRoot)
		{
			foreach (Transform tr in DeathUIRoot)
			{
				DestroyUI("", tr.gameObject);
			}
		}
	}

	/// <summary>
	/// load a ui item
	/// </summary>
    public static bool LoadItem(int nId, OnLoadUIItemDelegate delLoadItem, object param = null)
	{
		// Returns false only when no instance exists. True means the load was queued, and the
		// prefab reaches delLoadItem later through DoLoadUIItem.
		if (null == m_instance)
		{
			LogModule.ErrorLog("game manager is not init");
			return false;
		}
        UIPathData uiPathData = UIPathData.GetUIPathData(nId);
		m_instance.LoadUIItem(uiPathData, delLoadItem, param);
		return true;
	}

    private void OnUIChange(UIPathData vPathData)
    {
        // Ids 143 and 257 trigger neither the guide nor the mission notification.
        if (vPathData.id == 143 || vPathData.id == 257)
        {
            return;
        }

        // The guide update waits until the end of the frame in GuideOnUIChange, while the mission
        // robot is told at once.
        StartCoroutineManager.inst.StartCoroutine(GuideOnUIChange());
        GameManager.gameManager.MissionRobot.OnUIChange(vPathData);
    }

    /// <summary>
    /// Waiting for the end of the frame lets the guide see window state after all of this frame's
    /// opens and closes.
    /// </summary>
    private IEnumerator GuideOnUIChange()
    {
        yield return new WaitForEndOfFrame();
        GameManager.gameManager.GuideManager.OnUIChange();
    }

    /// <summary>
    /// Scans type indices from 8 down to 0 and returns the dictionary of the first one that holds a
    /// qualifying window, or null. With bGuidFitter true, any pending load makes it return null at
    /// once, and a layer whose only window is id 143 is passed over.
    /// </summary>
    public Dictionary<string, GameObject> GetAcitiveUILayer(bool bGuidFitter = true)
    {
        if (bGuidFitter && DicWaitLoad.Count > 0)
        {
            return null;
        }
        for (int i = 8; i >= 0; i--)
        {
            // Indices with no matching type give a null dictionary, which the count check below
            // skips.
            Dictionary<string, GameObject> curDic = GetUIDictByType((UIPathData.UIType)i);

            if (bGuidFitter && IsSingleUI(curDic, 143))
            {
                continue;
            }
            // A layer whose only window is id 183 is passed over in both modes.
            if (IsSingleUI(curDic, 183))
            {
                continue;
            }
            //检索气泡数并获取气泡信息
            if (i == 7)
            {
                // Index 7 qualifies only when it holds window 145 or 32, or window 143 when
                // bGuidFitter is false. For example, index 7 holding one unrelated window is
                // skipped even though its Count is 1.
                if (curDic.ContainsKey(UIPathData.GetUIPathData(145).name) == false && 
                    curDic.ContainsKey(UIPathData.GetUIPathData(32).name) == false && 
                    (bGuidFitter || !curDic.ContainsKey(UIPathData.GetUIPathData(143).name)))
                    continue;
            }
            if (curDic != null && curDic.Count > 0)
            {
                return curDic;
            }
        }

        return null;
    }

    /// <summary>
    /// True only when the dictionary holds exactly one window and its name is the one for the given
    /// id. Null or empty dictionaries give false.
    /// </summary>
    private bool IsSingleUI(Dictionary<string, GameObject> curDic, int nUIId)
    {
        if (curDic != null && curDic.Count == 1 && curDic.ContainsKey(UIPathData.GetUIPathData(nUIId).name))
        {
            return true;
        }
        return false;
    }

    /// <summary>
	/// Shows a UI.
    /// nId UIPath Id 
	/// </summary>
    public static bool ShowUI(int nId, OnOpenUIDelegate delOpenUI = null, params object[] param)
    {
        // Returns false when no instance exists, when the scene check or the Tab_UIInfo lookup
        // stops the open, or for an unhandled type. True means the window was reused or its load
        // was queued, not that it is visible yet.
        if (null == m_instance)
        {
            LogModule.ErrorLog("game manager is not init");
            return false;
        }

        // Id 232 is replaced by 447 when bit 195 of the player's function-open flags is set.
        // Everything after this works on the replacement id.
        if (nId == 232 && Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 195) == true)
		{
			nId = 447;
		}

        UIPathData curData = UIPathData.GetUIPathData(nId);

        // The scene check runs before the pending count is added, so a blocked open leaves
        // m_dicWaitLoad untouched.
        if (curData.NoShowSceneId == GameManager.gameManager.RunningScene)
        {
            return false;
        }

		
		// For id 270 the display settings on curData are overwritten. While window 100 is open it
		// becomes a tip at layer 330 with no blur; otherwise it takes the values from its
		// Tab_UIInfo row, and a missing row stops the open.
		if(nId == 270)
		{
			if(GetUIByUIInfo(100) != null)
			{
				curData.uiType = UIPathData.UIType.TYPE_TIP;
				curData.nLayer = 330;
				curData.isShowBlurBg = false;
				curData.nAnimationType = 1;
				curData.IsShowJuHua = false;
			}
			else 
			{
				Shark.Tab_UIInfo CurTable = Shark.DataInstance<Shark.Tab_UIInfo>.Instance.GetDataById(nId);
				if (null == CurTable)
				{
					return false;
				}

				curData.uiType = (UIPathData.UIType)CurTable.Type;
				curData.nLayer = CurTable.Layer;
				curData.isShowBlurBg = CurTable.BlurBg;
				curData.nAnimationType = CurTable.AnimationType;
				curData.IsShowJuHua = CurTable.IsShowJuHua;
			}
		}

        {
            // Every accepted open adds one pending count, which DoAddUI must later consume or the
            // window is recycled on arrival. Example: two ShowUI calls for one name before the
            // first load ends queue two loads. The first DoAddUI removes the key, so the second
            // finds none and recycles its copy.
            m_instance.AddLoadDicRefCount(curData.name);
        }

        // Pop, story, tip and menu-pop opens release the joystick and touch input, so a held stick
        // stops acting under the new window.
        if (curData.uiType == UIPathData.UIType.TYPE_POP || curData.uiType == UIPathData.UIType.TYPE_STORY
            || curData.uiType == UIPathData.UIType.TYPE_TIP || curData.uiType == UIPathData.UIType.TYPE_MENUPOP)
        {
            //切换界面时重置一些状状态
            if (JoyStickLogic.Instance() != null)
            {
                JoyStickLogic.Instance().ReleaseJoyStick();
            }
            if (ProcessInput.Instance() != null)
            {
                ProcessInput.Instance().ReleaseTouch();
            }
        }

        Dictionary<string, GameObject> curDicObj = null;
        switch (curData.uiType)
        {
            case UIPathData.UIType.TYPE_BASE:
                curDicObj = m_instance.m_dicBaseUI;
                break;
            case UIPathData.UIType.TYPE_POP:
                if (curData.IsShowJuHua)
                    CEventManager.Instance.FireEvent(EEventType.UI_AUTO_SHOW_JU_HUA);
                if (curData.isShowBlurBg)
                    CameraEffectManager.instance.ShowBoxBlur();
                curDicObj = m_instance.m_dicPopUI;
                // Records the pop id that the tab and equipment records are keyed by. Window 175
                // is closed before the pop shows.
                m_instance.m_CurUIId = nId;
                CloseUI(175, true, true);
                CEventManager.Instance.FireEvent(EEventType.UI_SHOW_TIREDHINT_UI, -1);
                // Ids 230 and 133 also move the main UI off screen. For 230, an event is fired
                // with false, and CloseUI fires the same event with true.
                if (nId == 230 || nId == 133)
                {
					if(nId == 230)
					{
	                    CEventManager.Instance.FireEvent(EEventType.ACTIVE_SHOW_GODENGINERY_UI, false);
					}
                    CloseMainUIByMove();
                }
                CloseMainUI();
                break;
            case UIPathData.UIType.TYPE_STORY:
                curDicObj = m_instance.m_dicStoryUI;
                break;
            case UIPathData.UIType.TYPE_TIP:
                // Tip ids 213, 319 and 320 close window 175 the same way pop windows do.
                if (nId == 213 || nId == 319 || nId == 320)
                {
                    CloseUI(175, true, true);
                    CEventManager.Instance.FireEvent(EEventType.UI_SHOW_TIREDHINT_UI, -1);
                }
                curDicObj = m_instance.m_dicTipUI;
                break;
            case UIPathData.UIType.TYPE_MENUPOP:
                curDicObj = m_instance.m_dicMenuPopUI;
                break;
            case UIPathData.UIType.TYPE_MESSAGE:
                curDicObj = m_instance.m_dicMessageUI;
                break;
            case UIPathData.UIType.TYPE_DEATH:
                curDicObj = m_instance.m_dicDeathUI;
                // A death window first closes the pop, menu-pop, tip and message windows, except
                // loading windows, and hides their roots.
                m_instance.ReliveCloseOtherSubUI();
                break;
            default:
                return false;
        }

        if (curDicObj == null)
        {
            return false;
        }

        //先从缓存的窗口里找
        if (!GameManager.gameManager.IsLowIOS && m_instance.m_dicCacheUI.ContainsKey(curData.name))
        {
            if (!curDicObj.ContainsKey(curData.name))
            {
                curDicObj.Add(curData.name, m_instance.m_dicCacheUI[curData.name]);
            }

            m_instance.m_dicCacheUI.Remove(curData.name);
        }

        // Reuse path: reactivates the recorded object and completes the open synchronously through
        // DoAddUI, which consumes the pending count added above.
        if (curDicObj.ContainsKey(curData.name))
        {
            try
            {
                curDicObj[curData.name].SetActive(true);
                m_instance.DoAddUI(curData, curDicObj[curData.name], delOpenUI, false, param);
            }
            catch (Exception)
            {
                // If this throws, for example because Unity has destroyed the recorded object, the
                // stale entry is dropped and a fresh load is queued. The pending count is kept for
                // that load's DoAddUI.
                curDicObj.Remove(curData.name);
                m_instance.LoadUI(curData, delOpenUI, param);
            }
            return true;
        }

        m_instance.LoadUI(curData, delOpenUI, param);

        return true;
    }

    /// <summary>
	/// Closes the UI. UIInfo Id
    /// </summary>
    public static void CloseUI(int nId, bool bIsNormalClosed = true, bool bIsUnlock = false, OnOpenUIDelegate delOpenUI = null, params object[] param)
    {
        // bHadUI is read before anything closes, so OnUIChange fires only for a window that was
        // actually recorded.
        if (null == m_instance)
        {
            return;
        }
        UIPathData curData = UIPathData.GetUIPathData(nId);
        bool bHadUI = GetUIByUIInfo(nId) != null;

        if (EnvHelper.instance.IsUNITY_WP8())
        {
            m_UnloadBundle = false;
        }
        EnvHelper.instance.IsUNITY_ANDROID_TEMP();

        {
            // Decrements the pending count even when the window is already open. Example:
            // ShowUI(X) sets the count to 1, then CloseUI(X) brings it to 0 and removes the key.
            // When the load ends, DoAddUI finds no key and recycles the window.
            m_instance.RemoveLoadDicRefCount(curData.name);
        }

        switch (curData.uiType)
        {
            case UIPathData.UIType.TYPE_BASE:
                // For these types, a window whose animation type is not -1 closes through
                // OnCloseUIAnimation, which reverses its tweens and defers the real close. A value
                // of -1 closes at once.
                if (curData.nAnimationType != -1)
                {
                    m_instance.OnCloseUIAnimation(curData.name);
                }
                else
                {
                    m_instance.CloseBaseUI(curData.name);
                }
                break;
            case UIPathData.UIType.TYPE_POP:
                // An abnormal close clears the back stack first, so no earlier pop reopens after
                // this one.
                if (!bIsNormalClosed)
                {
                    ClearStackUICache();
                }
                // Pop windows always go through OnClosePopUI, which chooses between the animated
                // and the immediate path itself.
                m_instance.ClosePopUI(curData.name, bIsUnlock, bIsNormalClosed, delOpenUI, param);
                // Fires the event that ShowUI fired with false when id 230 opened, this time with
                // true.
                if (nId == 230)
                {
                    CEventManager.Instance.FireEvent(EEventType.ACTIVE_SHOW_GODENGINERY_UI, true);
                }

                break;
            case UIPathData.UIType.TYPE_STORY:
                if (curData.nAnimationType != -1)
                {
                    m_instance.OnCloseUIAnimation(curData.name);
                }
                else
                {
                    m_instance.CloseStoryUI(curData.name);
                }
                break;
            case UIPathData.UIType.TYPE_TIP:
                if (curData.nAnimationType != -1)
                {
                    m_instance.OnCloseUIAnimation(curData.name);
                }
                else
                {
                    m_instance.CloseTipUI(curData.name);
                }
                break;
            case UIPathData.UIType.TYPE_MENUPOP:
                if (curData.nAnimationType != -1)
                {
                    m_instance.OnCloseUIAnimation(curData.name);
                }
                else
                {
                    m_instance.CloseMenuPopUI(curData.name);
                }
                break;
            case UIPathData.UIType.TYPE_MESSAGE:
                if (curData.nAnimationType != -1)
                {
                    m_instance.OnCloseUIAnimation(curData.name);
                }
                else
                {
                    m_instance.CloseMessageUI(curData.name);
                }
                break;
            case UIPathData.UIType.TYPE_DEATH:
                if (curData.nAnimationType != -1)
                {
                    m_instance.OnCloseUIAnimation(curData.name);
                }
                else
                {
                    m_instance.CloseDeathUI(curData.name);
                }
                break;
        }

        // Windows that have a group name and are main assets release the login bundle after
        // closing.
        if (curData.uiGroupName != null && curData.isMainAsset)
        {
            BundleManager.ReleaseLoginBundle();
        }

        if (bHadUI)
        {
            Instance().OnUIChange(curData);
        }
    }

    /// <summary>
    /// Completes an open. fun is used only when it is an OnOpenUIDelegate, and bHasComp true skips
    /// creating the logic component. When curWindow is null, the window already recorded under the
    /// path name is used.
    /// </summary>
    public void DoAddUI(UIPathData pathData, GameObject curWindow, System.Object fun, bool bHasComp, object[] param)
    {
        // Consumes the pending count in one step, since Dictionary.Remove drops the key whatever
        // its count. A missing key means the open was cancelled or already completed, so the
        // object returns to the asset manager and no callback runs.
        if (!m_dicWaitLoad.Remove(pathData.name))
        {
            // error path
            GameManager.gameManager.ABManager.Recycle(curWindow);
            return;
        }
        Transform uiRoot = null;
        Dictionary<string, GameObject> curDic = null;

        #region 生成逻辑脚本
        // Factory types are checked first; they are marked IsPanel and registered for ticking. A
        // name found only in the plain map gets its type added with AddComponent, and unknown
        // names get no logic.
        if (!bHasComp && null != curWindow)
        {
            //新的ui逻辑非lua脚本
            if (m_dicUILogic_ex.ContainsKey(curWindow.name))
            {
                System.Type ttype = null; 
                m_dicUILogic_ex.TryGetValue(curWindow.name, out ttype);
                if (ttype == null)
                {
                    Debug.LogError("ttype is null ,for window name is" + curWindow.name);
                }
                else
                {
                    ComponentBase comp = ComponetFactory.Inst.CheckAndCreateComponent(curWindow, ttype);
                    comp.IsPanel = true;
                    AddUIComponentBase(comp);
                }

            }
            else if (m_dicUILogic.ContainsKey(curWindow.name))
            {
                curWindow.AddComponent(m_dicUILogic[curWindow.name]);
            }
        }
        #endregion

        //根据不同类型分别处理
        switch (pathData.uiType)
        {
            case UIPathData.UIType.TYPE_BASE:
                uiRoot = BaseUIRoot;
                curDic = m_dicBaseUI;
                break;
            case UIPathData.UIType.TYPE_POP:
                uiRoot = PopUIRoot;
                curDic = m_dicPopUI;
                // Pop windows play sound effect 22001 each time they pass through here, reused
                // windows included.
                GameManager.gameManager.SoundManager.PlaySoundEffect(22001, 1f);
                break;
            case UIPathData.UIType.TYPE_STORY:
                uiRoot = StoryUIRoot;
                curDic = m_dicStoryUI;
                break;
            case UIPathData.UIType.TYPE_TIP:
                uiRoot = TipUIRoot;
                curDic = m_dicTipUI;
                break;
            case UIPathData.UIType.TYPE_MENUPOP:
                uiRoot = MenuPopUIRoot;
                curDic = m_dicMenuPopUI;
                break;
            case UIPathData.UIType.TYPE_MESSAGE:
                uiRoot = MessageUIRoot;
                curDic = m_dicMessageUI;
                break;
            case UIPathData.UIType.TYPE_DEATH:
                uiRoot = DeathUIRoot;
                curDic = m_dicDeathUI;
                break;
        }

        // load from cache or open new
        if (curWindow == null && curDic != null && curDic.ContainsKey(pathData.name))
        {
            curWindow = curDic[pathData.name];
        }

        if (null != curWindow)
        {
            // 类型为POPUI时将其它POPUI进行缓存
            if (pathData.uiType == UIPathData.UIType.TYPE_POP
                || pathData.uiType == UIPathData.UIType.TYPE_MENUPOP)
            {
                // Opening a pop or a menu pop hides every other window of both those types,
                // caching or destroying each one. The window being opened is left alone when its
                // name is already present.
                OnLoadNewPopUI(m_dicPopUI, pathData.name);
                OnLoadNewPopUI(m_dicMenuPopUI, pathData.name);
            }

            if (pathData.isShowBlurBg)
                CameraEffectManager.instance.ShowBoxBlur();

            // A recorded window is only reactivated. A new object is parented under its root at
            // local origin with unit scale, recorded, and given its sorting layer and depths.
            if (curDic != null && curDic.ContainsKey(pathData.name))
            {
                curDic[pathData.name].SetActive(true);
            }
            else if (null != uiRoot && curDic != null)
            {
                curWindow.transform.parent = uiRoot;
                curWindow.transform.localPosition = Vector3.zero;
                curWindow.transform.localScale = Vector3.one;
                curDic.Add(pathData.name, curWindow);
                if (pathData.uiType == UIPathData.UIType.TYPE_MENUPOP)
                {
                    // Menu pops get an instance of MenuSubUIShield as a child.
                    LoadMenuSubUIShield(curWindow);
                }

                // With nLayer -1, the panels keep their depth and sorting layer.
                if (pathData.nLayer != -1)
                {
                    UIPanel uiPanel = curWindow.GetComponent<UIPanel>();
                    if (uiPanel == null)
                    {
                        uiPanel = curWindow.AddComponent<UIPanel>();
                        uiPanel.sortingLayerName = "Default";               //默认层级
                    }
                    if (uiPanel)
                    {
                        // Only a panel still on "Default" or on no sorting layer takes the type's
                        // layer name and nLayer as its depth. A prefab with its own sorting layer
                        // keeps its settings.
                        if (uiPanel.sortingLayerName == "Default" || string.IsNullOrEmpty(uiPanel.sortingLayerName))
                        {
                            uiPanel.depth = pathData.nLayer;
                            uiPanel.sortingLayerName = UIPathData.LayerName[(int)pathData.uiType];
                        }
                    }

                    //获取自己的孩子节点如果sortinglayer为Default则重设
                    List<UIPanel> uipanelList = new List<UIPanel>();
                    // Child panels on "Default" move onto the type's sorting layer and are offset
                    // by nLayer, so their order is kept. Example: with nLayer 300, child depths 1
                    // and 5 become 301 and 305.
                    Utils.GetComponentInChilds(curWindow.transform, uipanelList);
                    for (int i = 0; i < uipanelList.Count; i++)
                    {
                        UIPanel childUiPanel = uipanelList[i];
                        string sorting = childUiPanel.sortingLayerName;
                        if (sorting == "Default" || string.IsNullOrEmpty(sorting))
                        {
                            childUiPanel.sortingLayerName = UIPathData.LayerName[(int)pathData.uiType];
                            childUiPanel.depth = pathData.nLayer + childUiPanel.depth;
                        }
                    }
                }
            }

            switch (pathData.uiType)
            {
                // Story windows hide the base, tip, pop and menu-pop roots and leave message and
                // story visible. CloseStoryUI turns them all back on.
                case UIPathData.UIType.TYPE_STORY:
                    if (ProcessInput.Instance())
                    {
                        Game.Hotfix.ResetStickState.Invoke();
                    }
                    
                    BaseUIRoot.gameObject.SetActive(false);
                    TipUIRoot.gameObject.SetActive(false);
                    PopUIRoot.gameObject.SetActive(false);
                    MenuPopUIRoot.gameObject.SetActive(false);
                    MessageUIRoot.gameObject.SetActive(true);
                    StoryUIRoot.gameObject.SetActive(true);
                    break;
                case UIPathData.UIType.TYPE_MENUPOP:
                    // Menu pops, and pops other than id 76, schedule GCAfterOneSceond, which
                    // collects only on the sixth call or after 300 seconds.
                    AddAndProcessCoroutine(GCAfterOneSceond());
                    break;
                case UIPathData.UIType.TYPE_POP:
                	if (pathData.id != 76)
                	{
                    	AddAndProcessCoroutine(GCAfterOneSceond());
                	}
                    // A pop also moves the main UI off screen while the main UI is not marked
                    // closed.
                    if ((NewMianUIControlLogic.Instance != null) && (!NewMianUIControlLogic.Instance.m_bIsClose))
                    {
                        CloseMainUIByMove();
                    }
                    break;
                default:
                    break;
            }

			// Plays the open animation selected by nAnimationType on the window.
			UIAnimationUtil.AddPopUIAnimation(pathData.nAnimationType, curWindow);
        }

        // The callback reports success when a window object was given or found, and failure when
        // none was.
        if (fun != null)
        {
            OnOpenUIDelegate d = fun as OnOpenUIDelegate;
            if (d != null)
                d(null != curWindow, param);
        }
		if (pathData.uiType == UIPathData.UIType.TYPE_POP) {
			CEventManager.Instance.FireEvent (EEventType.UI_HIDE_MAIN_LOGO_ANIM);
		}
        // OnUIChange runs even when no window was found.
        OnUIChange(pathData);
    }


    /// <summary>
    /// Adds a component to the per-frame tick list once. Adding the same object again does nothing.
    /// </summary>
    public void AddUIComponentBase(ComponentBase comp)
    {
        if (!m_UiComponents.Contains(comp))
        {
            m_UiComponents.Add(comp);
        }
    }

    /// <summary>
    /// Removes the component from the tick list only; it is not disposed here.
    /// </summary>
    public void RemoveComponentBase(ComponentBase comp)
    {
        m_UiComponents.Remove(comp);
    }

    /// <summary>
    /// Finds the component on the object by the type's simple name and disposes it. Nothing happens
    /// when the factory has no such component.
    /// </summary>
    public void RemoveComponentBaseOnGameDestory(GameObject obj, System.Type ttype)
    {
        ComponentBase comp = ComponetFactory.Inst.GetComponent(obj, ttype.Name);
        if (comp == null)
        {
            return;
        }
        comp.Dispose();
    }
    /// <summary>
    /// 开启GC查找垃圾内存
    /// </summary>
    /// <returns></returns>
    IEnumerator GCAfterOneSceond()
    {
        // Waits only until the end of the current frame, then counts the call. On the sixth call
        // since the last collection, or on any call more than 300 seconds after it, unused assets
        // are unloaded, a full GC runs and both counters restart. fTimeLastGC starts at 0, so the
        // first call after 300 seconds of play collects.
        yield return new WaitForEndOfFrame();
        nCountGC++;
        if (nCountGC > 5 || Time.time - fTimeLastGC > 300f)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
            nCountGC = 0;
            fTimeLastGC = Time.time;
        }

    }
    /// <summary>
    /// Completion handler for LoadUIItem. param1 carries the caller's OnLoadUIItemDelegate and
    /// param2 its param; param3 is not read. A null param1 means nobody receives the prefab.
    /// </summary>
    private void DoLoadUIItem(GameObject curItem, object param1, object param2, object param3)
    {
        if (param1 != null)
        {
            (param1 as OnLoadUIItemDelegate)(curItem, param2);
        }
    }

    /// <summary>
    /// Pop closes go through the shared pop close path with the pop dictionary.
    /// </summary>
    private void ClosePopUI(string name, bool bIsUnlock = false, bool bIsNormalClosed = true, OnOpenUIDelegate delOpenUI = null, params object[] param)
    {
        OnClosePopUI(m_dicPopUI, name, bIsUnlock, bIsNormalClosed, delOpenUI, param);
    }

    /// <summary>
    /// After a story window is removed, every layer root is switched back on, undoing the hiding
    /// done when it opened.
    /// </summary>
    private void CloseStoryUI(string name)
    {
        if (TryDestroyUI(m_dicStoryUI, name))
        {
            BaseUIRoot.gameObject.SetActive(true);
            TipUIRoot.gameObject.SetActive(true);
            PopUIRoot.gameObject.SetActive(true);
            MenuPopUIRoot.gameObject.SetActive(true);
            MessageUIRoot.gameObject.SetActive(true);
            StoryUIRoot.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Base windows are never destroyed here. The object is deactivated and its logic removed, but
    /// it stays recorded, so ShowUI later reactivates the same object.
    /// </summary>
    private void CloseBaseUI(string name)
    {
        if (m_dicBaseUI.ContainsKey(name))
        {
            m_dicBaseUI[name].SetActive(false);
            RemoveComponentBase(m_dicBaseUI[name], name);
        }
    }

    private void CloseTipUI(string name)
    {
        TryDestroyUI(m_dicTipUI, name);
    }

    /// <summary>
    /// Menu pops share the pop close path with bIsUnlock false. Closing one therefore also shows
    /// the main UI and runs the back stack.
    /// </summary>
    private void CloseMenuPopUI(string name)
    {
        OnClosePopUI(m_dicMenuPopUI, name, false);
    }

    private void CloseMessageUI(string name)
    {
        TryDestroyUI(m_dicMessageUI, name);
    }

    /// <summary>
    /// Turns back on the roots hidden by ReliveCloseOtherSubUI. The base, story and message roots
    /// were not touched.
    /// </summary>
    private void CloseDeathUI(string name)
    {
        if (TryDestroyUI(m_dicDeathUI, name))
        {
            m_instance.PopUIRoot.gameObject.SetActive(true);
            m_instance.MenuPopUIRoot.gameObject.SetActive(true);
            m_instance.TipUIRoot.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 加载未有ui.
    /// </summary>
    /// <param name="uiData">UI data.</param>
    private void LoadUI(UIPathData uiData, OnOpenUIDelegate delOpenUI = null, object[] param1 = null)
    {
        // Queues an asset load of "UI/" plus the path, carrying the path data, callback and
        // params. The pending count added by ShowUI is what DoAddUI checks when the window
        // arrives.
        GameManager.gameManager.ABManager.AddLoadTask(new UILoadTask().CreateOne("UI/" + uiData.path, uiData, delOpenUI, param1));
    }

    private void LoadUIItem(UIPathData uiData, OnLoadUIItemDelegate delLoadItem, object param = null)
    {
        // Loads by name rather than by path, with rootObj passed along. DoLoadUIItem receives the
        // result together with the delegate and param.
        GameManager.gameManager.ABManager.AddLoadTask(new PrefabLoadTask().CreateOne("UI/" + uiData.name, DoLoadUIItem, rootObj, delLoadItem, param));
    }

    /// <summary>
    /// 加载子菜单ui遮挡
    /// </summary>
    /// <param name="newWindow">New window.</param>
    private static void LoadMenuSubUIShield(GameObject newWindow)
    {
        // Instantiates the shield prefab as a child at local origin with unit scale. If the
        // resource is missing, an error is logged and the window stays without a shield.
        GameObject shield = ResourceManager.InstantiateResource("UI/MenuSubUIShield") as GameObject;
        if (null == shield)
        {
            LogModule.ErrorLog("can not open MenuSubUIShield path not found");
            return;
        }

        shield.transform.parent = newWindow.transform;
        shield.transform.localPosition = Vector3.zero;
        shield.transform.localScale = Vector3.one;
    }

    private static void LoadPopUIShield(GameObject newWindow)
    {
        // In running scenes 0 and 1 no pop shield is added.
        if (GameManager.gameManager.RunningScene == 0 || GameManager.gameManager.RunningScene == 1)
        {
            return;
        }


        GameObject shield = ResourceManager.InstantiateResource("Prefab/UI/PopUIBlack") as GameObject;
        if (null == shield)
        {
            LogModule.ErrorLog("can not open PopUIBlack path not found");
            return;
        }

        shield.transform.parent = newWindow.transform;
        shield.transform.localPosition = Vector3.zero;
        shield.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// add ui container
    /// </summary>
    private GameObject AddObjToRoot(string name)
    {
        // Creates an empty child of rootTransform at local origin with unit scale. Awake uses it
        // for layer roots that the hierarchy lacks.
        GameObject obj = new GameObject();
        obj.name = name;
        obj.transform.parent = rootTransform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        return obj;
    }

    public int GetTipUICount()
    {
        return m_dicTipUI.Count;
    }

	/// <summary>
	/// 当前ui是否存活
	/// </summary>
	private bool SubUIShow()
    {
        if (SubUICount() > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 返回子窗体数量
    /// </summary>
    /// <returns></returns>
    public int SubUICount()
    {
        // Counts pop, story, tip and menu-pop windows; base, message and death windows are not
        // included.
        return m_dicPopUI.Count + m_dicStoryUI.Count + m_dicTipUI.Count + m_dicMenuPopUI.Count;

    }

    public static void AddMask(UIPathData uiPathData)
    {
        if (m_instance != null)
        {
            m_instance.m_SubUIMask.Add(uiPathData.name);
        }
    }

    public static void RemoveMask(UIPathData uiPathData)
    {
        if (m_instance != null)
        {
            m_instance.m_SubUIMask.Remove(uiPathData.name);
        }
    }

    /// <summary>
    /// uimask的总数
    /// </summary>

    public static int GetUIClickMaskCount()
    {
        return m_instance.m_SubUIMask.Count;
    }


    /// <summary>
    /// True when no free-view camera exists and open sub-windows outnumber the registered masks.
    /// Example: 3 windows and 1 mask give 2, so input is filtered; 2 windows and 2 masks give 0, so
    /// it is not.
    /// </summary>
    public static bool IsFilterInput()
    {
        //真实数据大于点击数量才进行屏蔽操作
        if (FreeViewCameraLogic.Instance == null && (m_instance.SubUICount()) - GetUIClickMaskCount() > 0)
        {
            return true;
        }
        return false;
    }

	public static bool IsSubUIShow()
	{
		// False when no instance exists.
		return (null != m_instance && m_instance.SubUIShow());
	}

	/// <summary>
	/// Keys are copied before each close, because closing removes entries from the dictionary being
	/// read. Pops close with bIsNormalClosed false, so nothing from the back stack reopens.
	/// </summary>
	private void ReliveCloseOtherSubUI()
    {
		List<string> tempList = new List<string>();
        foreach (string key in m_dicPopUI.Keys)
        {
            tempList.Add(key);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            ClosePopUI(tempList[i], false, false);
        }

        tempList.Clear();
        //close menu subUI
        foreach (string key in m_dicMenuPopUI.Keys)
        {
            tempList.Add(key);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            CloseMenuPopUI(tempList[i]);
        }

        tempList.Clear();
        foreach (string key in m_dicTipUI.Keys)
        {
            tempList.Add(key);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            CloseTipUI(tempList[i]);
        }

        tempList.Clear();
        // Message windows whose name contains "UILoading" stay open.
        foreach (string key in m_dicMessageUI.Keys)
        {
            if (key.Contains("UILoading") == true)
            {
                continue;
            }
            tempList.Add(key);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            CloseMessageUI(tempList[i]);
        }
        // These roots stay hidden until CloseDeathUI turns them on again. The window cache, tab
        // records and back stack are dropped and the blur is hidden.
        m_instance.PopUIRoot.gameObject.SetActive(false);
        m_instance.MenuPopUIRoot.gameObject.SetActive(false);
        m_instance.TipUIRoot.gameObject.SetActive(false);
        m_dicCacheUI.Clear();
        m_CacheLastUIInfo.Clear();
        m_CacheLastUIIds.Clear();

		CameraEffectManager.instance.HideBoxBlur ();
	}

	/// <summary>
	/// True when any pop, menu-pop, tip or story window has id 168, 183, 31 or 90. Base, message
	/// and death windows are not checked.
	/// </summary>
	public static bool IsHasUIShouldSkip()
    {
        if (CheckDictHasSkipUI(m_instance.m_dicPopUI))
        {
            return true;
        }
        if (CheckDictHasSkipUI(m_instance.m_dicMenuPopUI))
        {
            return true;
        }
        if (CheckDictHasSkipUI(m_instance.m_dicTipUI))
        {
            return true;
        }
        if (CheckDictHasSkipUI(m_instance.m_dicStoryUI))
        {
            return true;
        }

        return false;
    }

    static bool CheckDictHasSkipUI(Dictionary<string, GameObject> vDict)
    {
        Dictionary<string, GameObject>.Enumerator itr = vDict.GetEnumerator();
        while (itr.MoveNext())
        {
            if (IsUIShouldSkipByPathData(UIPathData.GetUIPathData(itr.Current.Key)) == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Null path data counts as not skipped.
    /// </summary>
    static bool IsUIShouldSkipByPathData(UIPathData vPathData)
    {
        if (vPathData == null)
        {
            return false;
        }
        if (vPathData.id == 168 || vPathData.id == 183
            || vPathData.id == 31 || vPathData.id == 90)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Closes every window in the dictionary except the skipped ids, using CloseUI with a normal
    /// close. Entries are copied with ToList first, since CloseUI edits the dictionary. bEverClose
    /// records whether each checked window is open until one is, and bIsSet then fixes it at true
    /// for later windows and later calls.
    /// </summary>
    static void CloseSubUIByGoogleChan(Dictionary<string, GameObject> vDict, ref bool bEverClose, ref bool bIsSet)
    {
        UIPathData vPathData = null;
        List<KeyValuePair<string, GameObject>> lsit = vDict.ToList();
        for (int i = 0; i < lsit.Count; ++i)
        {
            vPathData = UIPathData.GetUIPathData(lsit[i].Key);
            if (vPathData == null)
            {
                continue;
            }
            if (IsUIShouldSkipByPathData(vPathData))
            {
                continue;
            }
            if (bIsSet == false)
            {
                bEverClose = (GetUIByUIInfo(vPathData.id) != null);
                if (bEverClose == true)
                {
                    bIsSet = true;
                }
            }
            CloseUI(vPathData.id, true, false);
        }
    }

    /// <summary>
    /// Returns true when at least one closed window was found open. It also returns true when the
    /// window with id 31 shows its placard panel, which is then closed through an event.
    /// </summary>
    public static bool CloseAllSubUIByGoogleChn()
    {
        bool isEverClose = false;
        bool isSet = false;
        CloseSubUIByGoogleChan(m_instance.m_dicPopUI, ref isEverClose, ref isSet);
        CloseSubUIByGoogleChan(m_instance.m_dicTipUI, ref isEverClose, ref isSet);
        CloseSubUIByGoogleChan(m_instance.m_dicStoryUI, ref isEverClose, ref isSet);
        CloseSubUIByGoogleChan(m_instance.m_dicMenuPopUI, ref isEverClose, ref isSet);

        GameObject loginUIObj = GetUIByUIInfo(31);
        if (loginUIObj != null)
        {
            // CheckAndCreateComponent returns the LoginUI logic already on the window, or creates
            // one.
            LoginUI loginUI = ComponetFactory.Inst.CheckAndCreateComponent<LoginUI>(loginUIObj);
            if (loginUI != null && loginUI.IsPlacardPanelOnShow())
            {
                isEverClose = true;
                CEventManager.Instance.FireEvent(EEventType.UI_ClOSE_PLACARD);
            }
        }
        return isEverClose;
    }

    /// <summary>
    /// 新手指引开启时,关闭气泡、Tips
    /// </summary>
    public static void NewPlayerGuideCloseSubUI()
    {
        // Only the first window of each dictionary is closed. The loop breaks right away, because
        // closing changes the dictionary and another MoveNext would throw.
        foreach (KeyValuePair<string, GameObject> kv in m_instance.m_dicPopUI)
        {
            m_instance.ClosePopUI(kv.Key, false);
            break;
        }

        foreach (KeyValuePair<string, GameObject> kv in m_instance.m_dicMenuPopUI)
        {
            m_instance.CloseMenuPopUI(kv.Key);
            break;
        }
        foreach (KeyValuePair<string, GameObject> kv in m_instance.m_dicTipUI)
        {
            m_instance.CloseTipUI(kv.Key);
            break;
        }
    }

    /// <summary>
    /// 增加资源正在加载的引用计数
    /// </summary>
    /// <param name="pathName"></param>
    private void AddLoadDicRefCount(string pathName)
    {
        // Example: two ShowUI calls for one name make its count 2, and one CloseUI leaves it at 1.
        if (m_dicWaitLoad.ContainsKey(pathName))
        {
            m_dicWaitLoad[pathName] += 1;
        }
        else
        {
            m_dicWaitLoad.Add(pathName, 1);
        }
        return;
    }
    /// <summary>
    /// 减少资源正在加载项的引用计数
    /// </summary>
    /// <param name="pathName"></param>
    /// <returns></returns>
    private bool RemoveLoadDicRefCount(string pathName)
    {
        // Unknown names return false. A count that reaches zero removes the key, which DoAddUI
        // reads as a cancelled open.
        if (!m_dicWaitLoad.ContainsKey(pathName))
        {
            return false;
        }

        m_dicWaitLoad[pathName] -= 1;
        if (m_dicWaitLoad[pathName] <= 0)
        {
            m_dicWaitLoad.Remove(pathName);
        }

        return true;
    }

    private void DestroyUI(string name, GameObject obj)
    {
        // The name is not used; the object goes back to the asset manager.
        GameManager.gameManager.ABManager.Recycle(obj);
    }

    /// <summary>
    /// Hides every window in curList except curName. A hidden window is destroyed when IsLowIOS is
    /// true or its path data has isDestroyOnUnload set; its id is then pushed on the back stack and
    /// the blur hidden. Otherwise it moves to m_dicCacheUI, and in both cases every hidden name
    /// leaves curList afterwards.
    /// </summary>
    void OnLoadNewPopUI(Dictionary<string, GameObject> curList, string curName)
    {
        if (curList == null)
        {
            return;
        }

        List<string> tmpCache = new List<string>();
        if (curList.Count > 0)
        {
            tmpCache.Clear();
            string tmpDelNode = string.Empty;
            foreach (KeyValuePair<string, GameObject> kv in curList)
            {
                //重复打开当前窗口界面
                if (curName == kv.Key)
                {
                    continue;
                }

                // If hiding a window throws, for instance because its object was destroyed or its
                // name is already cached, that key is marked for removal. Only the last failing
                // key is kept in tmpDelNode.
                try
                {
                    kv.Value.SetActive(false);
                    tmpCache.Add(kv.Key);
                    if (GameManager.gameManager.IsLowIOS || (UIPathData.m_DicUIName.ContainsKey(kv.Key) && UIPathData.m_DicUIName[kv.Key].isDestroyOnUnload == true))
                    {
                        UIPathData pathData = UIPathData.GetUIPathData(kv.Key);
                        if (pathData != null)
                        {
                            SetCacheUIId(pathData.id);
                        }
                        CameraEffectManager.instance.HideBoxBlur();
                        DestroyUI(kv.Key, kv.Value);
                        RemoveComponentBase(kv.Value, kv.Key);
                    }
                    else
                    {
                        m_dicCacheUI.Add(kv.Key, kv.Value);
                    }
                }
                catch (Exception)
                {
                    tmpDelNode = kv.Key;
                }
            }

            if (string.IsNullOrEmpty(tmpDelNode) == false)
            {
                curList.Remove(tmpDelNode);
            }

            // Removal waits until enumeration of curList has finished.
            for (int i = 0; i < tmpCache.Count; i++)
            {
                if (curList.ContainsKey(tmpCache[i]))
                {
                    curList.Remove(tmpCache[i]);
                }
            }
        }
    }

    /// <summary>
    /// Plays a window's tweens in reverse; pop windows are not looked up here. Only a window with a
    /// TweenAlpha gets OnCommonCloseUI attached to the end of that tween, which performs the real
    /// close. The logic component is removed at once, before the tween ends.
    /// </summary>
    private void OnCloseUIAnimation(string curName)
    {
        UIPathData pathData = UIPathData.GetUIPathData(curName);
        if (pathData != null && pathData.nAnimationType != -1)
        {
            GameObject curWindow = null;
            switch (pathData.uiType)
            {
                case UIPathData.UIType.TYPE_BASE:
                    if (m_dicBaseUI.ContainsKey(curName))
                    {
                        curWindow = m_dicBaseUI[curName];
                    }
                    break;
                case UIPathData.UIType.TYPE_DEATH:
                    if (m_dicDeathUI.ContainsKey(curName))
                    {
                        curWindow = m_dicDeathUI[curName];
                    }
                    break;
                case UIPathData.UIType.TYPE_MENUPOP:
                    if (m_dicMenuPopUI.ContainsKey(curName))
                    {
                        curWindow = m_dicMenuPopUI[curName];
                    }
                    break;
                case UIPathData.UIType.TYPE_MESSAGE:
                    if (m_dicMessageUI.ContainsKey(curName))
                    {
                        curWindow = m_dicMessageUI[curName];
                    }
                    break;
                case UIPathData.UIType.TYPE_STORY:
                    if (m_dicStoryUI.ContainsKey(curName))
                    {
                        curWindow = m_dicStoryUI[curName];
                    }
                    break;
                case UIPathData.UIType.TYPE_TIP:
                    if (m_dicTipUI.ContainsKey(curName))
                    {
                        curWindow = m_dicTipUI[curName];
                    }
                    break;
            }

            if (curWindow != null && !curWindow.Equals(null))
            {
                TweenPosition tp = curWindow.GetComponent<TweenPosition>();
                if (tp != null)
                {
                    tp.PlayReverse();
                }

                TweenScale ts = curWindow.GetComponent<TweenScale>();
                if (ts != null)
                {
                    ts.PlayReverse();
                }

                TweenAlpha ta = curWindow.GetComponent<TweenAlpha>();
                // Adds a TweenHelper if missing and uses it to build the one-argument event that
                // carries the window name.
                TweenHelper tHelper = Utils.AddComponent<TweenHelper>(curWindow);
                if (ta != null)
                {
                    EventDelegate ed = tHelper.CreateEvent1(OnCommonCloseUI);
                    EventDelegate.Parameter ep = new EventDelegate.Parameter(curName);
                    ed.parameters[0] = ep;
                    EventDelegate.Add(ta.onFinished, ed);
                    ta.PlayReverse();
                }

                RemoveComponentBase(curWindow, curName);
            }
        }
    }

    /// <summary>
    /// 这里需要移除的是pop stroy tip menupop在unity clear时移除的comp
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="windowName"></param>
    private void RemoveComponentBase(GameObject obj, string windowName)
    {
        // Null objects are logged and ignored, and names with no registered type remove nothing.
        // The factory removes the component of the type resolved from the window name.
        if (obj == null)
        {
            Debug.LogError(" obj is null in RemoveComponentBase for windowname is" + windowName);
            return;
        }
        Type ttype = m_instance.GetTypeByName(windowName);
        if (ttype != null)
        {
            ComponetFactory.Inst.RemoveComponent(obj, ttype);
        }
    }

    /// <summary>
    /// Runs when a reversed alpha tween ends, with vParam being the window name. The immediate
    /// close for its type follows, and OnUIChange fires if the window was still recorded. Pop
    /// windows close through OnEndCloseUI instead.
    /// </summary>
    private void OnCommonCloseUI(object vParam)
    {
        string curName = vParam.ToString();
        UIPathData pathData = UIPathData.GetUIPathData(curName);
        bool hasUI = GetUIByUIInfo(pathData.id) != null;
        if (pathData != null)
        {
            switch (pathData.uiType)
            {
                case UIPathData.UIType.TYPE_BASE:
                    m_instance.CloseBaseUI(curName);
                    break;
                case UIPathData.UIType.TYPE_STORY:
                    m_instance.CloseStoryUI(curName);
                    break;
                case UIPathData.UIType.TYPE_TIP:
                    m_instance.CloseTipUI(curName);
                    break;
                case UIPathData.UIType.TYPE_MENUPOP:
                    m_instance.CloseMenuPopUI(curName);
                    break;
                case UIPathData.UIType.TYPE_MESSAGE:
                    m_instance.CloseMessageUI(curName);
                    break;
                case UIPathData.UIType.TYPE_DEATH:
                    m_instance.CloseDeathUI(curName);
                    break;
            }

            if (hasUI)
            {
                OnUIChange(pathData);
            }
        }
    }

    /// <summary>
    /// With an animation type, the window is closed by OnEndCloseUI after a 0.2 second reverse, but
    /// only if it has both a TweenAlpha and a TweenPosition; otherwise only its logic is removed.
    /// Without an animation type, it is closed at once.
    /// </summary>
    private void OnClosePopUI(Dictionary<string, GameObject> curList, string curName, bool bIsUnlock = false, bool bIsNormalClosed = true, OnOpenUIDelegate delOpenUI = null, params object[] param)
    {
        UIPathData pathData = UIPathData.GetUIPathData(curName);
        if (pathData != null)
        {
            if (pathData.nAnimationType != -1)
            {
                if (!curList.ContainsKey(curName))
                {
                    return;
                }
                GameObject curWindow = curList[curName];
                if (curWindow != null && !curWindow.Equals(null))
                {
                    TweenAlpha ta = curWindow.GetComponent<TweenAlpha>();
                    TweenPosition tp = curWindow.GetComponent<TweenPosition>();
                    TweenHelper tHelper = Utils.AddComponent<TweenHelper>(curWindow);
                    if (ta != null && tp != null)
                    {
                        EventDelegate ed = tHelper.CreateEvent2(OnEndCloseUI);
                        EventDelegate.Parameter ep0 = new EventDelegate.Parameter(curList);
                        EventDelegate.Parameter ep1 = new EventDelegate.Parameter(curName);
                        EventDelegate.Parameter ep2 = new EventDelegate.Parameter(bIsUnlock);
                        EventDelegate.Parameter ep3 = new EventDelegate.Parameter(bIsNormalClosed);
                        EventDelegate.Parameter ep4 = new EventDelegate.Parameter(delOpenUI);
                        EventDelegate.Parameter ep5 = new EventDelegate.Parameter(param);
                        ed.parameters[0] = ep0;
                        ed.parameters[1] = ep1;
                        ed.parameters[2] = ep2;
                        ed.parameters[3] = ep3;
                        ed.parameters[4] = ep4;
                        ed.parameters[5] = ep5;
                        EventDelegate.Add(ta.onFinished, ed);
                        ta.duration = 0.2f;
                        tp.duration = 0.2f;

                        ta.PlayReverse();
                        tp.PlayReverse();
                    }
                    Debug.Log(" remove popui for curWinName is" + curName);
                    RemoveComponentBase(curWindow, curName);
                }
            }
            else
            {
                // The blur is hidden once the last window of this dictionary is gone.
                if (TryDestroyUI(curList, curName))
                {
                    if (curList.Count == 0)
                    {
                        CameraEffectManager.instance.HideBoxBlur();
                    }
                }

                // bIsUnlock true leaves the main UI as it is. Otherwise ShowMainUI is called, and
                // it does nothing while the back stack holds ids. The main UI is also moved back
                // when curName is a substring of "ArtifactUI_MenuUIRoot", for example
                // "ArtifactUI".
                if (!bIsUnlock)
                {
					if("ArtifactUI_MenuUIRoot".Contains(curName))
					{
						ShowMianUIByMove();
					}
                    ShowMainUI();
                }

                // A normal close drops the tab and equipment records and reopens the top of the
                // back stack, passing delOpenUI and param to that window; see RunCacheUI.
                if (bIsNormalClosed)
                {
                    RemoveCacheUIInfo(pathData.id);
                    DelCacheClickedEquip(pathData.id);
                    RunCacheUI(bIsNormalClosed, delOpenUI, param);
                }
            }
        }
    }

    /// <summary>
    /// Receives the six values OnClosePopUI packed, in the same order. The two flags are turned
    /// back into bools by parsing their strings. It then repeats the immediate close path and calls
    /// OnUIChange.
    /// </summary>
    private void OnEndCloseUI(object[] objs)
    {
        object v0 = objs[0];
        object v1 = objs[1];
        object v2 = objs[2];
        object v3 = objs[3];
        object v4 = objs[4];
        object v5 = objs[5];
        Dictionary<string, GameObject> curList = v0 as Dictionary<string, GameObject>;
        string curName = v1.ToString();
        bool bIsUnlock = bool.Parse(v2.ToString());
        bool bIsNormalClosed = bool.Parse(v3.ToString());
        OnOpenUIDelegate delOpenUI = v4 as OnOpenUIDelegate;
        object[] param = v5 as object[];
        UIPathData pathData = UIPathData.GetUIPathData(curName);

        if (pathData != null)
        {
            if (TryDestroyUI(curList, curName))
            {
                if (curList.Count == 0)
                {
                    CameraEffectManager.instance.HideBoxBlur();
                }
            }

            if (!bIsUnlock)
            {
				if("ArtifactUI_MenuUIRoot".Contains(curName))
				{
					ShowMianUIByMove();
				}
                ShowMainUI();
            }

            if (bIsNormalClosed)
            {
                RemoveCacheUIInfo(pathData.id);
                DelCacheClickedEquip(pathData.id);
                RunCacheUI(bIsNormalClosed, delOpenUI, param);
            }

            OnUIChange(pathData);
        }
    }

    public static void DestoryPartInPopUIRoot()
    {
    }

	/// <summary>
	/// Returns true when the named window was removed from curList. Unless IsLowIOS is true, a
	/// window whose path data has isDestroyOnUnload false is deactivated and cached for ShowUI to
	/// reuse; any other window is recycled. A recorded null is only removed, and the method returns
	/// false.
	/// </summary>
	private bool TryDestroyUI(Dictionary<string, GameObject> curList, string curName)
	{
		if (curList == null)
		{
			return false;
		}

		if (!curList.ContainsKey(curName))
		{
			return false;
		}

		GameObject obj = curList[curName];

		if (obj == null)
		{
			curList.Remove(curName);
			return false;
		}
		if (!GameManager.gameManager.IsLowIOS && UIPathData.m_DicUIName.ContainsKey(curName) && UIPathData.m_DicUIName[curName].isDestroyOnUnload == false)
		{
			obj.SetActive(false);
			m_dicCacheUI.Add(curName, obj);
		}
		else
		{
			DestroyUI(curName, obj);
		}
        RemoveComponentBase(obj,curName);

		curList.Remove(curName);
		//check all objs if obj is on longer exist then remove it
		Dictionary<string, GameObject>.Enumerator itr = curList.GetEnumerator();
		List<string> delNameList = new List<string>();
		while (itr.MoveNext())
		{
			if (itr.Current.Value != null && !itr.Current.Value.Equals(null))
			{
				continue;
			}
			delNameList.Add(itr.Current.Key);
		}
		itr.Dispose();

		for (int i = 0; i < delNameList.Count; i++)
		{
			curList.Remove(delNameList[i]);
		}
		return true;
	}

    /// <summary>
    /// 隐藏二级菜单
    /// </summary>
    public static void CloseTargetInfoBoard()
    {
        //通知主UI关闭二级菜单,隐藏自己原有的二级菜单
        CEventManager.Instance.FireEvent(EEventType.ACTIVITYS_60001);
        CEventManager.Instance.FireEvent(EEventType.RONGLU_60005);
    }
    #endregion


    #region tool function
    /// <summary>
    /// A null label is ignored, and null or empty content leaves the text empty.
    /// </summary>
    public static void SetLabel(UILabel label, string content)
    {
        if (null == label)
        {
            return;
        }
        if (string.IsNullOrEmpty(content))
        {
            label.text = string.Empty;
            return;
        }
        label.text = content;
    }

    /// <summary>
    /// Empty content clears the sprite name and leaves the atlas as it is. A given atlas is applied
    /// only together with non-empty content.
    /// </summary>
    public static void SetSprite(UISprite sprite, string content, UIAtlas vAtlas = null)
    {
        if (null == sprite)
        {
            return;
        }
        if (string.IsNullOrEmpty(content))
        {
            sprite.spriteName = string.Empty;
            return;
        }
        if (vAtlas != null)
        {
            SetAtlas(sprite, vAtlas);
        }
        sprite.spriteName = content;
    }
    /// <summary>
    /// 设置图集集合,为空时priterName置空
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="vAtlas"></param>
    public static void SetAtlas(UISprite sprite, UIAtlas vAtlas = null)
    {
        if (sprite == null)
        {
            return;
        }

        if (vAtlas == null)
        {
            sprite.atlas = null;
            sprite.spriteName = string.Empty;
            return;
        }

        sprite.atlas = vAtlas;
    }

    /// <summary>
    /// Qualities 1 to 6 map to "common_border_" plus the number; for example, 3 gives
    /// "common_border_3". Other values leave the sprite unchanged.
    /// </summary>
    public static void SetItemQualityIcon(UISprite sprite, int quality)
    {
        if (null == sprite)
        {
            return;
        }
        if (quality > 0 && quality < 7)
        {
            sprite.spriteName = "common_border_" + quality;
        }
    }

    /// <summary>
    /// Qualities outside the bounds of ColorManager.ItemQualityColor are ignored.
    /// </summary>
    public static void SetLabelColorByQuality(UILabel label, int quality)
    {
        if (null == label)
        {
            return;
        }
        if (quality < 0 || quality >= ColorManager.ItemQualityColor.Length)
        {
            return;
        }
        SetLabelColor(label, ColorManager.ItemQualityColor[quality]);
    }

    /// <summary>
    /// Quality q looks up the dictionary key built from 3700 + q; for example, 2 gives "#{3702}".
    /// The string is wrapped in brackets because SetLabelColor cuts off the first and last
    /// character.
    /// </summary>
    public static void Set1stLevelUILabelColorByQuality(UILabel label, int quality)
    {
        if (null == label)
        {
            return;
        }
        if (quality < 0 || quality > ColorManager.ItemQualityColor.Length)
        {
            return;
        }

        String color = "#{" + (3701 + (quality - 1)) + "}";
        SetLabelColor(label,"[" + StrDictionary.GetClientDictionaryString(color)+ "]");

    }

    //设置装备的颜色
    public static void Set3rdLevelUILabelColorByQuality(UILabel label, int quality)
    {
        if (null == label)
        {
            return;
        }
        if (quality < 0 || quality > ColorManager.ItemQualityColor.Length)
        {
            return;
        }

        String color = Get3rdLevelUIColorByQuality(quality);
        SetLabelColor(label,color);

    }

    /// <summary>
    /// Same scheme starting at 3708: quality 1 gives "#{3708}" and 3 gives "#{3710}". The returned
    /// string keeps its brackets.
    /// </summary>
    public static string Get3rdLevelUIColorByQuality(int nQuality)
    {
        String color = "#{" + (3708 + (nQuality - 1)) + "}";
        color = "[" + StrDictionary.GetClientDictionaryString(color) + "]";
        return color;
    }

    public static void SetEquipExAttrColorByQuality(UILabel label, CItem vItem, int nIdx)
    {
        if (null == label)
        {
            return;
        }

        SetLabelColor(label, GameManager.Instance.ColorManager.GetAttrColor(vItem, nIdx));
    }

    /// <summary>
    /// Percentage-style types store hundredths. Example: 1250 prints as "12.50", is trimmed to
    /// "12.5" and gets "%"; 1200 becomes "12%". Type 69 uses the same scaling without the percent
    /// sign.
    /// </summary>
    public static string GetAttrValueTxt(long nValue, Shark.EPropertyType eType, int nLevel = 0)
    {
        String ret = "";
        switch ((int)eType)
        {
            case 69:
                {
                    ret = (nValue / 100.0f).ToString("f2");
                    ret = ret.TrimEnd('0');
                    ret = ret.TrimEnd('.');
                }
                break;
            case 3: case 4: case 7: case 8: case 9: case 10: case 11: case 12:
            case 14: case 15: case 16: case 17: case 18: case 19: case 20: case 21:
            case 22: case 23: case 24: case 25: case 26: case 27:
            case 32: case 33: case 34: case 35: case 36: case 37: case 38: case 39:
            case 40: case 41: case 42: case 43: case 44: case 45: case 46: case 47:
            case 49: case 50: case 52: case 53: case 56: case 57: case 58: case 59:
            case 62: case 64: case 67:
            case 70: case 71: case 72: case 73: case 74: case 75: case 76: case 77:
            case 82: case 83: case 85: case 86: case 88: case 89: case 90:
            case 92: case 93: case 94: case 95: case 96: case 97: case 98: case 99: case 100:
            case 107: case 108: case 109: case 110: case 111:
            case 121: case 122: case 123: case 124: case 125: case 126: case 127: case 128:
            case 129: case 130: case 131: case 132: case 133: case 134: case 135: case 136:
            case 137: case 138: case 139: case 140: case 141: case 142: case 143:
            case 150: case 151: case 152: case 153: case 154: case 155: case 156: case 157:
            case 158: case 159: case 160: case 161: case 162: case 163: case 164: case 165:
            case 166: case 167: case 168: case 169: case 170: case 171: case 172: case 173:
            case 174: case 175: case 176: case 177: case 178: case 179:
                {
                    ret = (nValue / 100f).ToString("f2");
                    ret = ret.TrimEnd('0');
                    ret = ret.TrimEnd('.');
                    ret += "%";
                }
                break;
            // Types 28 and 29 show the dictionary name of the type, a full-width colon and the
            // value from GetRMBAttrValue when nLevel is above zero. With nLevel 0 or less, "????"
            // stands in place of the value.
            case 28:
            case 29:
                if (nLevel > 0)
                {
                    Shark.EPropertyType eRealType = Shark.EPropertyType.EPT_Invaild;
                    ret = Shark.GameDefineItem.GetRMBAttrValue(eType, nLevel, ref eRealType).ToString();
                    ret = StrDictionary.GetClientDictionaryString("#{" + (int)eType + "}") + "：" + ret;
                }
                else
                {
                    ret = StrDictionary.GetClientDictionaryString("#{" + (int)eType + "}") + "：????";
                }
                break;
            default:
                {
                    // Any type not listed prints the raw value with no scaling.
                    ret = nValue.ToString();
                }
                break;
        }
        return ret;
    }

    public static string GetAttrNameById(int nId)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("#{").Append(nId).Append("}");
        return StrDictionary.GetClientDictionaryString(sb.ToString());
    }

    /// <summary>
    /// The int packs value and type as value * 100 + type. Example: 1234503 splits into value 12345
    /// and type 3, which prints as "123.45%".
    /// </summary>
    public static string GetAttrValueTxtByAttrAndValue(int nAttrAndValue)
    {
        return GetAttrValueTxt(nAttrAndValue / 100, (Shark.EPropertyType)(nAttrAndValue % 100));
    }

    public static string GetAttrValueStringIncOrDel(long nValue, Shark.EPropertyType eType)
    {
        string str = GetAttrValueTxt(nValue, eType);

        // shanghaijianming gets a "-" prefix and every other type a "+", for example "+12.5%".
        if (eType == Shark.EPropertyType.shanghaijianming)
        {
            str = "-" + str;
        }
        else
        {
            str = "+" + str;
        }

        return str;
    }

    /// <summary>
    /// Expects the colour wrapped in one character on each side, such as brackets. Those are cut
    /// off and the rest is parsed by getColorByString. A string shorter than two characters makes
    /// Substring throw.
    /// </summary>
    public static void SetLabelColor(UILabel label, string color)
    {
        if (null == label)
        {
            return;
        }
        color = color.Substring(1, color.Length - 2);
        label.color = m_instance.getColorByString(color);
    }

    /// <summary>
    /// Index 0 of UINeedGoldColor is used when there is enough and index 1 when not, unwrapped the
    /// same way as in SetLabelColor.
    /// </summary>
    public static void SetLabelColorByEnough(UILabel label, bool nEnough)
    {
        if (null == label)
        {
            return;
        }

        string strValue = "";
        if (nEnough == true)
        {
            strValue = ColorManager.UINeedGoldColor[0];
            strValue = strValue.Substring(1, strValue.Length - 2);
            label.color = m_instance.getColorByString(strValue);
        }
        else
        {
            strValue = ColorManager.UINeedGoldColor[1];
            strValue = strValue.Substring(1, strValue.Length - 2);
            label.color = m_instance.getColorByString(strValue);
        }
    }

    public static void SetItemNumLabelColorByEnough(UILabel label, bool nEnough)
    {
        if (null == label)
        {
            return;
        }
        string strValue = "";
        if (nEnough == true)
        {
            strValue = ColorManager.UIItemNumColor[0];
            strValue = strValue.Substring(1, strValue.Length - 2);
            label.color = m_instance.getColorByString(strValue);
        }
        else
        {
            strValue = ColorManager.UIItemNumColor[1];
            strValue = strValue.Substring(1, strValue.Length - 2);
            label.color = m_instance.getColorByString(strValue);
        }
    }

    //设置显示颜色
    public static void SetItemNumLabelByTowColor(UILabel vLabel, int nOwnedCount, int nNeedCount)
    {
        // Builds coloured markup text instead of tinting, and resets the tint to white. Example:
        // owned 3 and need 5 gives UIItemNumColor[1] + "3[-]" + UIItemNumColor[0] + "/5". With 5
        // owned, the first colour is index 0 as well; "[-]" ends a colour in NGUI markup.
        vLabel.color = Color.white;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (nOwnedCount < nNeedCount)
        {
            sb.Append(ColorManager.UIItemNumColor[1]);
        }
        else
        {
            sb.Append(ColorManager.UIItemNumColor[0]);
        }

        sb.Append(nOwnedCount).Append("[-]");
        sb.Append(ColorManager.UIItemNumColor[0]).Append("/").Append(nNeedCount);

        vLabel.text = sb.ToString();
        sb = null;
    }


    /// <summary>
    /// Parses RRGGBBAA hex, without regard to case. A 10-character string first loses its first and
    /// last character, and any length other than 8 gives white. Each odd index stores the
    /// accumulated value as a channel and resets it, so "FF8000FF" gives r 255, g 128, b 0 and a
    /// 255. A non-hex character resets the accumulator, so only the digit after it counts.
    /// </summary>
    public Color getColorByString(string str)
	{
		if (str.Length == 10)
		{
			str = str.Remove(0, 1).Remove(8, 1);
		}

        if (str.Length != 8)
		{
			return Color.white;
		}

		int r = 0, g = 0, b = 0, a = 0;

		int v = 0;
		for (int i = 0; i < str.Length; i++)
		{
			char ch = str[i];
			if (ch >= 'a' && ch <= 'f')
			{
				ch = (char)(ch - 32);
			}
			if (ch >= '0' && ch <= '9')
			{
				v = v * 16 + (ch - '0');
			}
			else if (ch >= 'A' && ch <= 'F')
			{
				v = v * 16 + (ch - 'A' + 10);
			}
			else
			{
				v = 0;
			}

			switch (i)
			{
				case 1:
					{
						r = v;
						v = 0;
					}
					break;
				case 3:
					{
						g = v;
						v = 0;
					}
					break;
				case 5:
					{
						b = v;
						v = 0;
					}
					break;
				case 7:
					{
						a = v;
						v = 0;
					}
					break;
				default:
					break;
			}

		}

        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

    /// <summary>
    /// Turns each channel into an integer from 0 to 255, truncating and clamping, and writes it as
    /// two lowercase hex digits in RGBA order without brackets. Example: (1, 0.5, 0, 1) gives 255,
    /// 127, 0, 255 and "ff7f00ff".
    /// </summary>
    public string GetColorString(Color color)
    {
        string str = "";

        int[] tmpValue = new int[4] { (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), (int)(color.a * 255) };
        for (int i = 0; i < tmpValue.Length; i++)
        { 
            if (tmpValue[i] < 0)
            {
                tmpValue[i] = 0;
            }
            if (tmpValue[i] > 255)
            {
                tmpValue[i] = 255;
            }
            string tmpStr = System.Convert.ToString(tmpValue[i], 16);
            if (tmpValue[i] < 16 )
            {
                tmpStr = "0" + tmpStr;
            }
            str += tmpStr;
        }
        return str;
    }

    /// <summary>
    /// Only true moves the base root back to local origin; false does nothing.
    /// </summary>
    public void CloseOrOpenBaseUI(bool baseUI)
    {
        if (baseUI)
        {
            BaseUIRoot.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    public void CloseOrOpenMesUI(bool mesUI)
    {
        if (mesUI)
        {
            MessageUIRoot.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Hides by moving the first child of the tip root 5000 units up, and shows by moving it back.
    /// TipUIRoot needs at least one child, because GetChild(0) throws otherwise.
    /// </summary>
    public void CloseOrOpenTipUI(bool mesUI)
    {
        if (mesUI)
        {
            TipUIRoot.transform.GetChild(0).localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            TipUIRoot.transform.GetChild(0).localPosition = new Vector3(0, 5000, 0);
        }
    }
    /// <summary>
    /// While window 72 is open, window 74 is closed. Otherwise the find-way hint is turned on or
    /// off through an event.
    /// </summary>
    public void CloseOrOpenAutoFindWayUI(bool bIsAutoFindWay)
    {
        if (GetUIByUIInfo(72) != null)
        {
            CloseUI(74, true);
        }
        else
        {
            if (bIsAutoFindWay)
            {
                CEventManager.Instance.FireEvent(EEventType.SET_FIND_WAY_UI_HINT);
            }
            else
            {
                CEventManager.Instance.FireEvent(EEventType.SET_FIND_WAY_UI_NO_HINT);
            }
        }
    }



    /// <summary>
    /// Moves the panel by offsetY and its clip offset by the opposite amount, so the content
    /// scrolls while the clipped area stays put on screen. Example: offsetY 100 raises the
    /// transform by 100 and lowers clipOffset.y by 100. A null view or a missing UIPanel does
    /// nothing.
    /// </summary>
    public static void SetScrollViewOffset(UIScrollView sc, float offsetY, bool isNeedResetPosition = true)
    {
        if (sc == null)
        {
            return;
        }

        if (isNeedResetPosition)
        {
            sc.ResetPosition();
        }

        UIPanel panel = sc.GetComponent<UIPanel>();
        if (panel == null)
        {
            return;
        }

        panel.clipOffset += new Vector2(0, -(offsetY));
        panel.transform.localPosition += new Vector3(0, offsetY);
    }
    #endregion



    #region ui manager, anyone can manager any ui on here
    /// <summary>
    /// Resolves the name or id to path data and reads the live dictionary of its type. Returns null
    /// when the path data, the instance or the window is missing.
    /// </summary>
    public static GameObject GetUIByName(string name)
    {
        UIPathData pathData = UIPathData.GetUIPathData(name);
        if (pathData != null)
        {
            return GetUIByUIPathData(pathData);
        }

        return null;
    }

    public static GameObject GetUIByUIInfo(int nId)
    {
        UIPathData pathData = UIPathData.GetUIPathData(nId);
        if (pathData != null)
        {
            return GetUIByUIPathData(pathData);
        }
        return null;
    }

    private static GameObject GetUIByUIPathData(UIPathData pathData)
    {
        GameObject windowObj = null;

        if (null == m_instance)
        {
            LogModule.ErrorLog("game manager is not init");
            return windowObj;
        }

        Dictionary<string, GameObject> curDicObj = GetUIDictByType(pathData.uiType);

        if (curDicObj != null && curDicObj.ContainsKey(pathData.name))
        {
            windowObj = curDicObj[pathData.name];
        }

        return windowObj;
    }

    /// <summary>
    /// Maps a type to its live-window dictionary; types outside the seven handled here give null.
    /// </summary>
    private static Dictionary<string, GameObject> GetUIDictByType(UIPathData.UIType eType)
    {
        Dictionary<string, GameObject> curDicObj = null;
        switch (eType)
        {
            case UIPathData.UIType.TYPE_BASE:
                curDicObj = m_instance.m_dicBaseUI;
                break;
            case UIPathData.UIType.TYPE_POP:
                curDicObj = m_instance.m_dicPopUI;
                break;
            case UIPathData.UIType.TYPE_STORY:
                curDicObj = m_instance.m_dicStoryUI;
                break;
            case UIPathData.UIType.TYPE_TIP:
                curDicObj = m_instance.m_dicTipUI;
                break;
            case UIPathData.UIType.TYPE_MENUPOP:
                curDicObj = m_instance.m_dicMenuPopUI;
                break;
            case UIPathData.UIType.TYPE_MESSAGE:
                curDicObj = m_instance.m_dicMessageUI;
                break;
            case UIPathData.UIType.TYPE_DEATH:
                curDicObj = m_instance.m_dicDeathUI;
                break;
            default:
                return null;
        }

        return curDicObj;
    }

    /// <summary>
    /// Clears the back stack first, then closes each pop with bIsNormalClosed false, so no closed
    /// pop reopens an earlier window. The keys are copied before any close changes the dictionary.
    /// </summary>
    public void CloseAllPopUI()
    {
        ClearStackUICache();
        Dictionary<string, GameObject>.Enumerator itr = m_dicPopUI.GetEnumerator();
        List<string> delNameList = new List<string>();
        while (itr.MoveNext())
        {
            delNameList.Add(itr.Current.Key);
        }
        itr.Dispose();
        for(int i = 0 ; i < delNameList.Count;++i)
        {
            UIPathData pathData = UIPathData.GetUIPathData(delNameList[i]);
            if(pathData != null)
            {
                CloseUI(pathData.id,false);
            }
        }
    }

    /// <summary>
    /// Skips the SophisticationThree tip while HaveSopThreeTipPanel is true and closes every other
    /// tip by id through CloseUI.
    /// </summary>
    public static void CloseAllTipUI()
    {
        if (m_instance == null || m_instance.m_dicTipUI == null)
        {
            return;
        }

        Dictionary<string, GameObject>.Enumerator itr = m_instance.m_dicTipUI.GetEnumerator();
        List<string> delNameList = new List<string>();
        while (itr.MoveNext())
        {
            if(CheckSopThreeTip(itr.Current.Key)==true)
            {
                continue;
            }
            delNameList.Add(itr.Current.Key);
        }
        for (int i = 0; i < delNameList.Count; ++i)
        {
            UIPathData pathData = UIPathData.GetUIPathData(delNameList[i]);
            if (pathData != null)
            {
                CloseUI(pathData.id);
            }
        }
    }

    private static bool CheckSopThreeTip(string tipName)
    {
        if (tipName == "SophisticationThree" && m_instance.HaveSopThreeTipPanel == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing while the back stack holds ids, because an earlier pop is about to reopen.
    /// </summary>
    public static void ShowMainUI()
    {
        if (Instance().m_CacheLastUIIds.Count != 0)
        {
            return;
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.UI_ON_SHOW_MAINUI);
            CEventManager.Instance.FireEvent(EEventType.UI_ON_SHOW_LOGOTITLE);
        }
    }


	//点击时让mainui归位
	public static void ShowMianUIByMove()
	{
		// Puts window 28 back at local origin when it is open.
		GameObject gameObj = UIManager.GetUIByUIInfo(28);
		if (gameObj != null)
		{
			gameObj.transform.localPosition = new Vector3(0,0,0);
		}
	}

    /// <summary>
    /// Only fires the close event; the window's position is left alone.
    /// </summary>
    public static void CloseMainUI()
    {
        CEventManager.Instance.FireEvent(EEventType.UI_ON_CLOSE_MAINUI);
    }

    /// <summary>
    /// Fires the close event and moves window 28 to (5000, 5000). It then starts ResetMianUI, which
    /// puts the window back at the origin after 0.1 seconds.
    /// </summary>
    public static void CloseMainUIByMove()
    {
        GameObject gameObj = UIManager.GetUIByUIInfo(28);
        if (gameObj != null)
        {
            CEventManager.Instance.FireEvent(EEventType.UI_ON_CLOSE_MAINUI);
            gameObj.transform.localPosition = new Vector3(5000, 5000, 0);
            StartCoroutineManager.inst.StartCoroutine(ResetMianUI(gameObj));

        }
    }

    public static void ResetMainUIBySpecial()
    {
        GameObject gameObj = UIManager.GetUIByUIInfo(28);
        if (gameObj != null)
        {
            gameObj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Restores the moved window to local origin 0.1 seconds after it was sent off screen.
    /// </summary>
    private static IEnumerator ResetMianUI(GameObject vObj)
    {
        yield return new WaitForSeconds(0.1f);
        vObj.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Hides pop windows by moving the whole root to (5000, 5000). ShowPopUIRoot moves it back and
    /// resets every child to its local origin.
    /// </summary>
    public static void ClosePopUIRoot()
    {
       m_instance.PopUIRoot.transform.localPosition = new Vector3(5000, 5000, 0);
    }
    public static void ShowPopUIRoot()
    {
        m_instance.PopUIRoot.transform.localPosition = new Vector3(0, 0, 0);
        for (int i = 0; i < m_instance.PopUIRoot.transform.childCount; i++)
        {
            m_instance.PopUIRoot.transform.GetChild(i).transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Counts child objects of the pop root, inactive cached windows included, rather than the
    /// entries of m_dicPopUI.
    /// </summary>
    public static bool IsHavePopUI()
    {
        if (m_instance.PopUIRoot.transform.childCount > 0)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Closes windows 130, 179 and 129 when they are open, each as an abnormal close that clears
    /// the back stack. It then fires the copy-scene exit and scene-change events and closes
    /// PopTip's item UI.
    /// </summary>
    public void OnChangeScene()
    {
        if (GetUIByUIInfo(130) != null)
            CloseUI(130, false);

        if (GetUIByUIInfo(179) != null)
            CloseUI(179, false);

        if (GetUIByUIInfo(129) != null)
            CloseUI(129, false);

        CEventManager.Instance.FireEvent(EEventType.UI_EXIT_COPYSCENE);
        if (PopTip.Instance != null)
        {
            PopTip.Instance.ClosePopItemUI();
        }
        CEventManager.Instance.FireEvent(EEventType.UI_ChangeScene);
    }

    /// <summary>
    /// 给子UIId缓存
    /// </summary>
    /// <param name="nId"></param>
    private static void SetCacheUIId(int nId)
    {
        // Ids 179, 265 and 90 never enter the back stack.
        if (nId == 179 || nId == 265 || nId == 90)
        {
            return;
        }
        m_instance.m_CacheLastUIIds.Push(nId);
    }

    /// <summary>
    /// 执行缓存ui
    /// </summary>
    /// <param name="bIsNormalClosed"></param>
    private static void RunCacheUI(bool bIsNormalClosed, OnOpenUIDelegate delOpenUI = null, params object[] param)
    {
        // Example: pop 10 was destroyed when pop 20 opened, so 10 was pushed. A normal close of 20
        // pops 10 and calls ShowUI(10) with this close's delOpenUI and param. An abnormal close or
        // an empty stack clears the stack and both record maps instead.
        if (m_instance.m_CacheLastUIIds.Count > 0 && bIsNormalClosed == true)
        {
            int id = m_instance.m_CacheLastUIIds.Pop();
            ShowUI(id,delOpenUI, param);
        }
        else
        {
            ClearStackUICache();
        }
    }

    /// <summary>
    /// Clears the tab records, the back stack and the clicked-equipment records together.
    /// </summary>
    public static void ClearStackUICache()
    {
        m_instance.m_CacheLastUIInfo.Clear();
        m_instance.m_CacheLastUIIds.Clear();
        m_instance.m_CacheLastUIEquipList.Clear();
    }
    /// <summary>
    /// 清除所有缓存数据
    /// </summary>
    public static void ClearAllCacheUI()
    {
        // Clears the same three records as ClearStackUICache.
        m_instance.m_CacheLastUIInfo.Clear();
        m_instance.m_CacheLastUIIds.Clear();
        m_instance.m_CacheLastUIEquipList.Clear();
    }

    /// <summary>
    /// 缓存Tab页
    /// </summary>
    /// <param name="nCacheTab"></param>
    public static void AddCacheUIInfo(int nCacheTab)
    {
        // Stores or replaces the tab for m_CurUIId, so the value belongs to the pop most recently
        // passed to ShowUI.
        if (m_instance.m_CacheLastUIInfo.ContainsKey(m_instance.m_CurUIId))
        {
            m_instance.m_CacheLastUIInfo[m_instance.m_CurUIId] = nCacheTab;
        }
        else
        {
            m_instance.m_CacheLastUIInfo.Add(m_instance.m_CurUIId, nCacheTab);
        }
    }

    /// <summary>
    /// 获取缓存
    /// </summary>
    /// <returns></returns>
    public static int GetCacheUIInfo()
    {
        // -1 means no tab is recorded for the current pop id.
        if (m_instance.m_CacheLastUIInfo.ContainsKey(m_instance.m_CurUIId))
        {
            return m_instance.m_CacheLastUIInfo[m_instance.m_CurUIId];
        }
        return -1;
    }

    /// <summary>
    /// Removes the record keyed by m_CurUIId.
    /// </summary>
    public static void RemoveCacheUIInfo(int nCacheTab)
    {
        if (m_instance.m_CacheLastUIInfo.ContainsKey(m_instance.m_CurUIId))
        {
            m_instance.m_CacheLastUIInfo.Remove(m_instance.m_CurUIId);
        }
	
    }

    /// <summary>
    /// 缓存装备点击操作
    /// </summary>
    /// <param name="nCacheEquip"></param>
    public static void AddCacheClickedEquip(long nCacheEquip)
    {

        // Stores or replaces the clicked equipment for m_CurUIId.
        if (m_instance.m_CacheLastUIEquipList.ContainsKey(m_instance.m_CurUIId))
        {
            m_instance.m_CacheLastUIEquipList[m_instance.m_CurUIId] = nCacheEquip;
        }
        else
        {
            m_instance.m_CacheLastUIEquipList.Add(m_instance.m_CurUIId, nCacheEquip);
        }
    }

    /// <summary>
    /// Removal is keyed by the given id; OnClosePopUI passes the id of the closing pop.
    /// </summary>
    public static void DelCacheClickedEquip(int nCacheUIId)
    {
        if (m_instance.m_CacheLastUIEquipList.ContainsKey(nCacheUIId))
        {
            m_instance.m_CacheLastUIEquipList.Remove(nCacheUIId);
        }
    }

    /// <summary>
    /// 判断状态
    /// </summary>
    /// <returns></returns>
    public static bool ContanisCacheClickedEquip()
    {
        // Call this before GetCacheClickedEquip, which reads the entry directly and throws
        // KeyNotFoundException when it is absent.
        return m_instance.m_CacheLastUIEquipList.ContainsKey(m_instance.m_CurUIId);
    }

    /// <summary>
    /// 获取缓存的装备
    /// </summary>
    /// <returns></returns>
    public static long GetCacheClickedEquip()
    {
        return m_instance.m_CacheLastUIEquipList[m_instance.m_CurUIId];
    }
    #endregion
}
