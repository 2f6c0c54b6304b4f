/*
 * Shows the guild battle champion (guild name, win count, leader name and a 3D leader model
 * rendered into a texture) alongside the daily bless rewards, and sends a reward request when the
 * player's guild holds the title. Awake binds inspector references, fills the champion labels and
 * the daily gift grid, then subscribes to DISPLAY_UI and HIDE_UI. Those handlers add and remove
 * the guild message and battle state subscriptions whenever IsEqualObjName accepts the name. A
 * popup built on demand lists the rewards for the current win streak plus server-level bonus
 * items. Dispose undoes every subscription and hides the model, and Update drives the model each
 * frame.
 */
using Games.Item;
using Shark;
using System.Collections.Generic;
using UnityEngine;

public class GuildBlessPanel : ComponentBase
{
	private GameObject m_GiftTypeObj;

	private GameObject LingquBtn;

	private GameObject NoLingqu;

	private GameObject m_WinRedPoint;

	private GameObject m_ShutDownPanel;

	private GameObject m_ShutDownGiftTypeObj;

	/// <summary>
	/// Turned on in Awake only when a champion guild with leader data exists; otherwise it keeps
	/// whatever state the prefab gave it.
	/// </summary>
	private GameObject m_Mod;

	private UIGrid m_GiftGrid;

	private UIGrid m_ShutDownGiftGrid;

	private UIScrollView m_GiftScrollView;

	private UIScrollView m_ShutDownGiftScrollView;

	private UILabel m_InfoLabel;

	private UILabel m_GuildNameLabel;

	private UILabel m_VictoryLabel;

	private UILabel m_LeaderNameLabel;

	private UILabel m_LeaderJinJieLabel;

	private UILabel m_buffInfo;

	private UILabel m_TipsTop;

	private UILabel m_WinInfo;

	private UILabel m_TipsButton;

	private UILabel m_TipInfo;

	/// <summary>
	/// Sprite showing the leader's realm level, named "JJ" plus a two-digit level.
	/// </summary>
	private UISprite m_Real;

	private UITexture m_TexFakeObj;

	/// <summary>
	/// Dictionary ids for the tip texts. The same numbers are written as literals in InitBlessPanel
	/// and OnClickShutDownBtn, so editing a constant alone does not change what is displayed.
	/// </summary>
	public const int tip = 14201;

	public const int tip1 = 14034;

	public const int tip2 = 14035;

	public bool Flag;

	/// <summary>
	/// Created lazily by InitFakeObj, advanced by Update and hidden in Dispose.
	/// </summary>
	public Games.FakeObject.FakeObject m_BigIcon;

	/// <summary>
	/// Binds fields by position in the root's AttributeList, so the order of its lists must match
	/// these indices. Game objects 11 and 12 are not bound here; the reward-building code reads
	/// them later as the quality effect and title templates.
	/// </summary>
	private void InitInspector()
	{
		AttributeList attrList = base.GetAttrList();
		List<GameObject> lstGameObj = attrList.m_lstGameObj;
		List<UILabel> lstLabel = attrList.m_lstLabel;
		List<UISprite> lstSprite = attrList.m_lstSprite;
		List<UITexture> lstTexture = attrList.m_lstTexture;
		List<UIButton> lstUIButton = attrList.m_lstUIButton;
		this.m_GiftTypeObj = lstGameObj[0];
		this.LingquBtn = lstGameObj[1];
		this.NoLingqu = lstGameObj[2];
		this.m_WinRedPoint = lstGameObj[3];
		this.m_ShutDownPanel = lstGameObj[4];
		this.m_ShutDownGiftTypeObj = lstGameObj[5];
		this.m_Mod = lstGameObj[6];
		this.m_GiftGrid = lstGameObj[7].GetComponent<UIGrid>();
		this.m_ShutDownGiftGrid = lstGameObj[8].GetComponent<UIGrid>();
		this.m_GiftScrollView = lstGameObj[9].GetComponent<UIScrollView>();
		this.m_ShutDownGiftScrollView = lstGameObj[10].GetComponent<UIScrollView>();
		this.m_InfoLabel = lstLabel[0];
		this.m_GuildNameLabel = lstLabel[1];
		this.m_VictoryLabel = lstLabel[2];
		this.m_LeaderNameLabel = lstLabel[3];
		this.m_LeaderJinJieLabel = lstLabel[4];
		this.m_buffInfo = lstLabel[5];
		this.m_TipsTop = lstLabel[6];
		this.m_WinInfo = lstLabel[7];
		this.m_TipsButton = lstLabel[8];
		this.m_TipInfo = lstLabel[9];
		this.m_Real = lstSprite[0];
		this.m_TexFakeObj = lstTexture[0];
		// Buttons 0 to 3 open the streak popup, open the weekly banner, claim the daily reward and
		// close the popup, in that order.
		lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickShutDownBtn)));
		lstUIButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickVictoryBtn)));
		lstUIButton[2].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickDailyReward)));
		lstUIButton[3].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickCloseTips)));
	}

	public override void Awake()
	{
		// Must run first, because every later step reads fields it assigns.
		this.InitInspector();
		this.CheckGuildAssgin();
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildBattleChampion champion = GameManager.gameManager.GuildManager.GuildBattle.Champion;
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData leaderAvatarData = champion.LeaderAvatarData;
		// A champion counts as missing when GuildGuid is zero or negative, or when there is no
		// leader avatar data.
		if (champion.GuildGuid <= 0L || leaderAvatarData == null)
		{
			this.m_Real.gameObject.SetActive(false);
		}
		else
		{
			this.m_Mod.SetActive(true);
			this.m_Real.gameObject.SetActive(true);
		}
		this.InitBlessPanel();
		// Runs the enable handler directly with this panel's own root name, so the guild
		// subscriptions and the leader model exist on first open without waiting for a DISPLAY_UI
		// event.
		this.HandleOnEnable(base.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.DISPLAY_UI, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.HIDE_UI, new MyEventHandler<string>(this.HandleOnDisable));
	}

	/// <summary>
	/// Every accepted DISPLAY_UI re-registers both guild events and rebuilds the model;
	/// HandleOnDisable removes the same pair.
	/// </summary>
	private void HandleOnEnable(string str)
	{
		if (!this.IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.RegisterEvent(EEventType.UPDATE_GUILD_MSG, new MyEventHandler(this.RefreshLingqu));
		CEventManager.Instance.RegisterEvent(EEventType.UPDATE_GUILD_BATTLE_STATE, new MyEventHandler(this.CheckGuildAssgin));
		this.InitFakeObj();
	}

	private void HandleOnDisable(string str)
	{
		if (!this.IsEqualObjName(str))
		{
			return;
		}
		// Builds new delegates over the same methods and target as HandleOnEnable; C# delegates
		// built that way compare equal.
		CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_GUILD_MSG, new MyEventHandler(this.RefreshLingqu));
		CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_GUILD_BATTLE_STATE, new MyEventHandler(this.CheckGuildAssgin));
	}

	public void OnClickCloseTips()
	{
		this.m_ShutDownPanel.SetActive(false);
	}

	/// <summary>
	/// Takes one of three paths. Without avatar data, or with an avatar that has no name, it shows
	/// default model 8100; the nameless case also hides the realm sprite. Otherwise it shows the
	/// leader's own model.
	/// </summary>
	public void InitFakeObj()
	{
		if (this.m_BigIcon == null)
		{
			this.m_BigIcon = new Games.FakeObject.FakeObject();
		}
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData leaderAvatarData = GameManager.gameManager.GuildManager.GuildBattle.Champion.LeaderAvatarData;
		if (leaderAvatarData == null)
		{
			this.m_BigIcon.initFakeObject(8100, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.FOT_NONE, -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.EAT_GUILD_BATTLE_LIFE);
			this.m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
		}
		else if (leaderAvatarData.Name == null)
		{
			this.m_BigIcon.initFakeObject(8100, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.FOT_NONE, -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.EAT_GUILD_BATTLE_LIFE);
			this.m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
			this.m_Real.gameObject.SetActive(false);
		}
		else
		{
			this.m_TexFakeObj.gameObject.SetActive(true);
			this.m_Real.gameObject.SetActive(true);
			// Pads single-digit levels: RealmLvl 7 gives "JJ07", and 12 gives "JJ12".
			if (leaderAvatarData.RealmLvl < 10)
			{
				this.m_Real.spriteName = "JJ0" + leaderAvatarData.RealmLvl.ToString();
			}
			else
			{
				this.m_Real.spriteName = "JJ" + leaderAvatarData.RealmLvl.ToString();
			}
			// Any of these three early returns leaves the model uninitialized and the texture
			// unchanged, though the realm sprite is already shown.
			if (leaderAvatarData.ClothAvatarUnit == null)
			{
				return;
			}
			Tab_PlayerSkinBase skin = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(leaderAvatarData.ClothAvatarUnit.Id);
			if (skin == null)
			{
				return;
			}
			if (DataInstance<Tab_CharModel>.Instance.GetDataById(skin.ModelID) == null)
			{
				return;
			}
			// The skin's own ModelID is only checked for existence. The displayed model id comes
			// from the sect instead, so MenPai 3 gives 306.
			int modelId = leaderAvatarData.MenPai * 100 + 6;
			this.m_BigIcon.initFakeObject(modelId, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.FOT_NPC, -1, leaderAvatarData.WingId, leaderAvatarData.MenPai, leaderAvatarData.StartNum, leaderAvatarData.StartNum, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.EAT_GUILD_BATTLE_LIFE);
			this.m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
		}
	}

	public void CheckGuildAssgin()
	{
		// Drives the red point; runs in Awake and again on every UPDATE_GUILD_BATTLE_STATE while
		// subscribed.
		if (GuildBattleWSUI.CheckAssign())
		{
			this.m_WinRedPoint.SetActive(true);
		}
		else
		{
			this.m_WinRedPoint.SetActive(false);
		}
	}

	/// <summary>
	/// Static so the alert can be tested without an open panel. It combines the same two conditions
	/// that drive the claim button and the red point.
	/// </summary>
	public static bool CheckGuildBlessAlert()
	{
		return GuildBlessPanel.IsLingQu() || GuildBattleWSUI.CheckAssign();
	}

	public void OnClickShutDownBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// Clears the previous popup contents so repeated clicks do not stack duplicate items.
		NGUITools.DestroyChildren(this.m_ShutDownGiftGrid.transform);
		this.m_TipsTop.text = StrDictionary.GetClientDictionaryString("#{" + 14034.ToString() + "}", new object[0]);
		this.m_TipsButton.text = StrDictionary.GetClientDictionaryString("#{" + 14035.ToString() + "}", new object[0]);
		// The displayed streak is never below 2. It rises to WinCount only when the leader data is
		// complete and WinCount is at least 2: WinCount 5 shows 5, while WinCount 1 or missing
		// leader data shows 2.
		int shownWinCount = 2;
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildBattleChampion champion = GameManager.gameManager.GuildManager.GuildBattle.Champion;
		if (champion.LeaderAvatarData != null && champion.LeaderAvatarData.GuildName != null && champion.LeaderAvatarData.Name != null && champion.WinCount >= shownWinCount)
		{
			shownWinCount = champion.WinCount;
		}
		this.m_WinInfo.text = StrDictionary.GetClientDictionaryString("#{1663075}", new object[0]) + shownWinCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663072}", new object[0]);
		int blessRowId = 0;
		// The bless row id is 100 plus the win count, floored at 100. WinCount 3 selects row 103,
		// and a negative count selects 100. Unlike the label above, this ignores whether leader
		// data exists.
		blessRowId = champion.WinCount + 100;
		if (blessRowId < 100)
		{
			blessRowId = 100;
		}
		Tab_GuildBlessBase blessRow = DataInstance<Tab_GuildBlessBase>.Instance.GetDataById(blessRowId);
		if (blessRow != null)
		{
			this.m_buffInfo.text = StrDictionary.GetClientDictionaryString("#{" + blessRow.DictID.ToString() + "}", new object[0]);
			// Entries equal to -1 are skipped. RewardNumList is read at the same index, so it must
			// be at least as long as RewardIDList.
			for (int i = 0; i < blessRow.RewardIDList.Count; i++)
			{
				if (blessRow.RewardIDList[i] != -1)
				{
					GameObject rewardObject = NGUITools.AddChild(this.m_ShutDownGiftGrid.gameObject, this.m_ShutDownGiftTypeObj, true);
					UIItemCtrl uIItemCtrl = base.CheckAndAddComp<UIItemCtrl>(rewardObject, true, null);
					List<GameObject> lstGameObj = base.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
					uIItemCtrl.SetQualityEffect(lstGameObj[11]);
					uIItemCtrl.SetItemTitle(lstGameObj[12]);
					// Clears handlers copied from the template so that clicking shows only this
					// item.
					uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
					uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(uIItemCtrl.BtnOnClick)));
					CItem citem = new CItem();
					citem.ItemShowGetPath = false;
					citem.ItemId = blessRow.RewardIDList[i];
					citem.ItemCount = blessRow.RewardNumList[i];
					uIItemCtrl.ChangeItem(citem);
					uIItemCtrl.m_ShowGetPath = false;
					this.m_ShutDownGiftGrid.Reposition();
				}
			}
		}
		Tab_ActivityBonus activityBonus = DataInstance<Tab_ActivityBonus>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ServerLevel);
		if (activityBonus != null)
		{
			// Bonus items for the server level sit in ParamList slots 24 and 25, with -1 meaning
			// none; these items get no count.
			for (int j = 24; j <= 25; j++)
			{
				if (activityBonus.ParamList[j] != -1L)
				{
					GameObject rewardObject = NGUITools.AddChild(this.m_ShutDownGiftGrid.gameObject, this.m_ShutDownGiftTypeObj, true);
					UIItemCtrl uIItemCtrl = base.CheckAndAddComp<UIItemCtrl>(rewardObject, true, null);
					List<GameObject> lstGameObj = base.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
					uIItemCtrl.SetQualityEffect(lstGameObj[11]);
					uIItemCtrl.SetItemTitle(lstGameObj[12]);
					uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
					uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(uIItemCtrl.BtnOnClick)));
					CItem citem = new CItem();
					citem.ItemShowGetPath = false;
					citem.ItemId = (int)activityBonus.ParamList[j];
					uIItemCtrl.ChangeItem(citem);
					uIItemCtrl.m_ShowGetPath = false;
					this.m_ShutDownGiftGrid.Reposition();
				}
			}
		}
		UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.BottomToTop, this.m_ShutDownPanel);
		this.m_ShutDownPanel.SetActive(true);
	}

	public void OnClickVictoryBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.ShowUI(UIInfo.GuildBattleWeektBanner, null, new object[0]);
	}

	public static bool IsLingQu()
	{
		// The mission data entry stores the last claim time.
		int lastClaimTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.GUILD_BLESS_DAILY_REWARD);
		// If CheckRefreshTime returns the stored value unchanged, the method returns false; only a
		// changed value lets the guild check run.
		if (TimeCheckHelp.CheckRefreshTime(lastClaimTime, ERefreshType.RT_BY_DAY_0) == lastClaimTime)
		{
			return false;
		}
		long guildId = GameManager.gameManager.PlayerDataPool.GuildId;
		// True only for a player in a guild (id not -1) whose guild is the champion.
		return guildId != -1L && GameManager.gameManager.GuildManager.GuildBattle.Champion.GuildGuid == guildId;
	}

	/// <summary>
	/// Exactly one of the claim button and the claimed marker is active. This reruns on
	/// UPDATE_GUILD_MSG, which is how the panel updates after a claim.
	/// </summary>
	public void RefreshLingqu()
	{
		bool canClaim = GuildBlessPanel.IsLingQu();
		this.LingquBtn.SetActive(canClaim);
		this.NoLingqu.SetActive(!canClaim);
	}

	public void InitBlessPanel()
	{
		this.RefreshLingqu();
		this.SetChampionInfo();
		// Starts with the streak popup hidden.
		this.OnClickCloseTips();
		// The daily gifts always come from row 1, while the popup picks its row from the win
		// count. The grid is not cleared first, and in this class only Awake calls this method.
		Tab_GuildBlessBase blessRow = DataInstance<Tab_GuildBlessBase>.Instance.GetDataById(1);
		if (blessRow != null)
		{
			for (int i = 0; i < blessRow.RewardIDList.Count; i++)
			{
				if (blessRow.RewardIDList[i] != -1)
				{
					GameObject rewardObject = NGUITools.AddChild(this.m_GiftGrid.gameObject, this.m_GiftTypeObj, true);
					UIItemCtrl uIItemCtrl = base.CheckAndAddComp<UIItemCtrl>(rewardObject, true, null);
					List<GameObject> lstGameObj = base.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
					uIItemCtrl.SetQualityEffect(lstGameObj[11]);
					uIItemCtrl.SetItemTitle(lstGameObj[12]);
					uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
					uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(uIItemCtrl.BtnOnClick)));
					CItem citem = new CItem();
					citem.ItemShowGetPath = false;
					citem.ItemId = blessRow.RewardIDList[i];
					citem.ItemCount = blessRow.RewardNumList[i];
					uIItemCtrl.ChangeItem(citem);
					uIItemCtrl.m_ShowGetPath = false;
					this.m_GiftGrid.Reposition();
				}
			}
		}
		this.m_TipInfo.text = StrDictionary.GetClientDictionaryString("#{" + 14201.ToString() + "}", new object[0]);
		this.m_InfoLabel.text = StrDictionary.GetClientDictionaryString("#{" + blessRow.DictID.ToString() + "}", new object[0]);
	}

	public void SetChampionInfo()
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildBattleChampion champion = GameManager.gameManager.GuildManager.GuildBattle.Champion;
		// With incomplete leader data the three labels keep their prefab text.
		if (champion.LeaderAvatarData != null && champion.LeaderAvatarData.GuildName != null && champion.LeaderAvatarData.Name != null)
		{
			this.m_GuildNameLabel.text = champion.LeaderAvatarData.GuildName;
			this.m_VictoryLabel.text = champion.WinCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663074}", new object[0]);
			this.m_LeaderNameLabel.text = champion.LeaderAvatarData.Name;
		}
	}

	public void OnClickDailyReward()
	{
		// Checks eligibility on the client before sending; the request carries no fields.
		if (GuildBlessPanel.IsLingQu())
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestChampionReward cG_RequestChampionReward = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestChampionReward();
			NetworkSystem.Instance.SendMessage(cG_RequestChampionReward);
		}
	}

	public void OnClickCloseBtn()
	{
		UIManager.CloseUI(UIInfo.GuildBlessPanel, true, false, null, new object[0]);
	}

	public override void Dispose()
	{
		// Drops the guild subscriptions with the panel's own name even if no HIDE_UI arrived, then
		// removes the display and hide handlers themselves.
		this.HandleOnDisable(base.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.DISPLAY_UI, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.HIDE_UI, new MyEventHandler<string>(this.HandleOnDisable));
		if (this.m_BigIcon != null)
		{
			this.m_BigIcon.HideFakeObj(true);
		}
	}

	public override void Update()
	{
		// Does nothing until InitFakeObj has created the model.
		if (this.m_BigIcon != null)
		{
			this.m_BigIcon.Update();
		}
	}
}
