/*
 * Runs a tabbed window of limited-time activities, showing one activity panel at a time. The
 * Is-open checks compare the server clock with start and end times from the server config.
 * HandleOnEnable uses them to keep or destroy each tab, and GetActivity checks them in a fixed
 * order to pick a default tab. Button clicks and global events go through the Switch methods into
 * SetActiveContentTab, which hides every panel, highlights one tab and records it in
 * m_currentTabIndex and the UI cache. Update ticks the countdown of each visible panel.
 */
using Games.GlobeDefine;
using UnityEngine;
using Shark;
using System;
using Lidgren.Network;
using Games.Events;
using Games.Mission;
using EXianYuPanelTag = Games.GlobeDefine.GameDefine_Globe.EXianYuPanelTag;

public partial class XianYuMainPanel : ComponentBase
{
    #region variable
	/// <summary>
	/// The children are found by name with EXianYuPanelTag.ToString(). Each must contain an
	/// ActivityBtn child for the selected look and an InactiveBtn child for the unselected look.
	/// </summary>
	private GameObject RightTabBtns;

	private GameObject m_RechargePanel;

	private GameObject m_FireWorkPanel;

	private GameObject m_AllPeoplePanel;

	private GameObject m_RankPanel;

    private GameObject m_panelContainer;

    private UIGrid m_Grid;

	private GameObject m_RechargeGiftTag;

	private GameObject m_FireWorksTag;

	private GameObject m_AllPeopleTag;

	private GameObject m_RankTag;

	private GameObject m_OneRechargeTag;

	private GameObject m_OneConsumeTag;

	private GameObject m_TotalRechargeTag;

	private GameObject m_TotalConsumeTag;

	private GameObject m_TianXingBaoGeTag;

	private GameObject m_AllPeopleRedPoint;

	private GameObject m_RechargeGiftRedPoint;

    /// <summary>
    /// Holds the last tab that SetActiveContentTab finished opening. It starts at the enum's zero
    /// value, and Start and RemakeBtn compare it with NONE.
    /// </summary>
    private EXianYuPanelTag m_currentTabIndex;

	private GameObject m_OneRechargeRedPoint;

	private GameObject m_OneConsumeRedPoint;

	private GameObject m_TotalRechargeRedPoint;

	private GameObject m_TotalConsumeRedPoint;

	private GameObject m_RechargeAndConsumePanel;

	private GameObject m_TianXingBaoGePanel;

	private GameObject m_XianShiQiangGouTag;

	private GameObject m_XianShiQiangGouPanel;

	private GameObject m_TreasurePlacePanel;

	private GameObject m_TreasurePlaceTag;
	
	private GameObject m_TreasurePlaceRedPoint;
	
	private GameObject m_FestivalSignInPanel;
	
	private GameObject m_FestivalSignInTag;
	
	private GameObject m_FestivalSignInRedPoint;
	
	private GameObject m_FestivalMonsterPanel;
	
	private GameObject m_FestivalMonsterTag;
	
	private GameObject m_FestivalMonsterRedPoint;
	
	private GameObject m_FestivalDropPanel;
	
	private GameObject m_FestivalDropTag;
	
	private GameObject m_FestivalDropRedPoint;
	
	private GameObject m_FestivalShopPanel;
	
	private GameObject m_FestivalShopTag;
	
	private GameObject m_FestivalShopRedPoint;
	
	private GameObject m_RandomShopPanel;

	private GameObject m_RandomShopTag;

	private GameObject m_RandomShopRedPoint;
	
	private GameObject m_CarnicalPanel;

	private GameObject m_CarnicalTag;

	private GameObject m_CarnicalRedPoint;

	private GameObject m_ExpAddActPanel;

	private GameObject m_ExpAddActTag;

	private GameObject m_ExpAddActRedPoint;
	
	private GameObject m_FesGroupPointPanel;
	
	private GameObject m_FesGroupPointTag;
	
	private GameObject m_FesGroupPointRedPoint;
	
	private GameObject m_SnowCarnivalPanel;
	
	private GameObject m_SnowCarnivalTag;
	
	private GameObject m_SnowCarnivalRedPoint;
	
	private GameObject m_SpringFestivalShopPanel;

	private GameObject m_SpringFestivalShopTag;

	private GameObject m_SpringFestivalRedPoint;

	private GameObject m_RollMissionPanel;
	
	private GameObject m_RollMissionTag;

	private GameObject m_RollMissionRedPoint;

	private GameObject m_LuckyRollPanel;

	private GameObject m_LuckyRollTag;
	
	private GameObject m_LuckyRollRedPoint;
	
	/// <summary>
	/// Logic components set in InitInspector. Update calls the countdown of each one whose panel is
	/// currently active.
	/// </summary>
	LuckyRollLogic m_LuckyRoll;
	RollMissionLogic m_RollMission;
	SpringFestivalShopLogic m_SFShop;
	FestivalSignInLogic m_Sign;	
	FestivalShopLogic m_Shop;
	FestivalDropLogic m_Drop;
	FestivalMonster m_Mon;
	Fescarnical m_Carn;
	FesGroupPointPanel m_GroupPoint;
    CostRankActivityLogic m_Rank;
    ReChargeActLogic m_Rech;
    FireWorksLogic m_Fire;
    RandomShopLogic m_RandShop;
    ExpAddActLogic m_ExpAdd;
    #endregion

	/// <summary>
	/// Divisor that splits an invest entry ID into a category (ID / 100) and an index within that
	/// category (ID % 100).
	/// </summary>
	private const int YuanBaoInvestOpen = 100;
	private const int YuanBaoInvestEnd = 350;
	private bool m_bIsFirstLoad = true;
	private bool[] m_lstTodayBuyFlags = new bool[8];
	private GameObject m_CurTabObj = null;
	private bool m_bLoading = false;

	// <<<<<<<<<<<<<<初始化相关<<<<<<<<<<<<<<<<<<<<
    public override void Update()
    {
		// A null sign-in panel means InitInspector has not yet assigned the panels, so no other
		// panel is touched.
		if(m_FestivalSignInPanel == null) return;
		// Only visible panels are ticked, so hidden activities use no per-frame work.
		if (m_FestivalSignInPanel.activeSelf)
		{
			m_Sign.CountDown();
		}
		
		if (m_FestivalMonsterPanel.activeSelf)
		{
			m_Mon.CountDown();
		}
		
		if (m_FestivalDropPanel.activeSelf)
		{
			m_Drop.CountDown();
		}
		
		if (m_RandomShopPanel.activeSelf)
		{
			m_RandShop.CountDown();
		}
		if (m_FestivalShopPanel.activeSelf)
		{
			m_Shop.CountDown();
		}
		if (m_ExpAddActPanel.activeSelf)
        {
            m_ExpAdd.CountDown();
        }
        if (m_RankPanel.activeSelf)
		{
			m_Rank.CountDown();
		}
		if (m_RollMissionPanel.activeSelf)
		{
			m_RollMission.CountDown();
		}
		if (m_SpringFestivalShopPanel.activeSelf)
		{
			m_SFShop.CountDown();
		}
		if (m_LuckyRollPanel.activeSelf)
		{
			m_LuckyRoll.CountDown();
		}
		if (m_RechargePanel.activeSelf)
		{
			// The recharge logic is ticked through RechargeDown, not CountDown.
			m_Rech.RechargeDown();
		}
		if(m_CarnicalPanel.activeSelf)
		{
			m_Carn.CountDown();
		}
		if(m_FesGroupPointPanel.activeSelf)
		{
			m_GroupPoint.CountDown();
		}
		if (m_FireWorkPanel.activeSelf)
		{
			m_Fire.CountDown();
		}
    }

	private void Start()
	{
		// Restores the tab cached by SetActiveContentTab through UIManager. For example, a cached
		// 47 becomes 17 and a cached 5 stays 5. A negative cached value stays negative under C# %,
		// for example -1 % 30 is -1.
		int cacheInfo = UIManager.GetCacheUIInfo() % 30;
		// Any result from 0 to 29 is cast to the enum and opened directly. The activity window is
		// not checked first.
		if (cacheInfo >= 0)
		{
			SwitchTab((EXianYuPanelTag)cacheInfo);
		}
		else
		if (m_currentTabIndex == EXianYuPanelTag.NONE)
		{
			// The fallback runs only when no tab is current. It opens the first open activity in
			// GetActivity's order, or nothing when all are closed.
			EXianYuPanelTag tab = GetActivity();
			if (tab != EXianYuPanelTag.NONE)
			{
				SetActiveContentTab(tab);
			}
		}
	}
	// >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
	public override void Awake()
	{
	    // InitInspector must run first because everything afterwards uses the fields it assigns.
	    // It already sends one rank request through HandleOnEnable and CheckRedPoint, so this line
	    // sends another.
	    InitInspector();
		m_bLoading = false;
		GetActivityRankData();
	}

	/// <summary>
	/// Sends a time-limited-activity query to the server and does not wait for a reply. Any result
	/// arrives through the network system, outside this method.
	/// </summary>
	public void GetActivityRankData()
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask act = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
		act.TimeLimitActivityId = 4;
		Shark.NetworkSystem.Instance.SendMessage(act);
	}

	/// <summary>
	/// Returns the first open activity in a fixed priority order. For example, when single consume
	/// and the rank activity are both open, OneConsume wins because it is checked earlier. NONE is
	/// returned only when every check fails.
	/// </summary>
	public EXianYuPanelTag GetActivity()
	{
		if (IsOpenSignIn())
		{//端午打卡免费领礼
			return EXianYuPanelTag.FestivalSignIn;
		}
		else
		if (IsOpenOneRecharge())
		{//单笔充值
			return EXianYuPanelTag.OneRecharge;
		}
		else if (IsOpenOneConsume())
		{//单笔消费
			return EXianYuPanelTag.OneConsume;
		}
		else if (IsOpenTotalRecharge())
		{//累计充值
			return EXianYuPanelTag.TotalRecharge;
		}
		else if (IsOpenTotalConsume())
		{//累计消费
			return EXianYuPanelTag.TotalConsume;
		}
		else if (IsOpenActivityReCharge())
		{//充值返利
			return EXianYuPanelTag.Rechage;
		}
		else if(IsOpenActivityRank())
		{
			return EXianYuPanelTag.Rank;
		}
		else if (IsOpenActivityAllPeople())
		{//全服福利
			return EXianYuPanelTag.AllPeople;
		}
		else if (IsOpenActivityFireWorks())
		{//合服烟花
			return EXianYuPanelTag.FireWorks;
		}
		else if (IsOpenFestivalMonster())
		{//端午吃逗奖励
			return EXianYuPanelTag.FestivalMonster;
		}	
		else if (IsOpenFestivalShop())
		{//端午商城
			return EXianYuPanelTag.FestivalShop;
		}
		else if (IsOpenXianShiQiangGou())
		{//限时抢购
			return EXianYuPanelTag.XianShiQiangGou;
		}
		else if(IsTianXingBaoGe())
		{//天行豹阁
			return EXianYuPanelTag.TianXingBaoGe;
		}
		else if(IsOpenTreasurePlace())
		{
			return EXianYuPanelTag.TreasurePlace;
		}
		else if(IsOpenFestivalDrop())
		{//端午掉落奖励
			return EXianYuPanelTag.FestivalDrop;
		}
		else if( IsOpenRandomShop())
		{//随机商店奖励
			return EXianYuPanelTag.RandomShop;
		}
		else if( IsOpenCarnical())
		{//嘉年华活动
			return EXianYuPanelTag.Carnical;
		}
		else if( IsOpenExpAddAct())
		{//经验副本
			return EXianYuPanelTag.ExpAddAct;
		}
		else if(IsOpenFesGroupPoint())
		{
			return EXianYuPanelTag.FesGroupPoint;
		}
		else if(IsOpenSnowCarvinalPoint())
		{
			return EXianYuPanelTag.Snowcarnival;
		}
		else if(IsOpenSpringFestivalShop())
		{
			return EXianYuPanelTag.SpringFestivalShop;
		}
		else if(IsOpenLuckyRoll())
		{
			// An open lucky-roll window makes this return the RollMission tab, not the LuckyRoll
			// tab.
			return EXianYuPanelTag.RollMission;
		}
	    return EXianYuPanelTag.NONE;
	}

	/// <summary>
	/// Most window checks use a half-open interval, true from the start time up to just before the
	/// end time. At exactly the end time this returns false.
	/// </summary>
	public bool IsOpenSpringFestivalShop()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		// Each tick is 100 ns, so multiplying by 10000 reads the server time as milliseconds
		// counted from DateTime's zero point. For example, 1000 becomes 10,000,000 ticks, which is
		// one second.
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.SpringFestivalShopStartTime && curtime < svrCfg.SpringFestivalShopEndTime)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenLuckyRoll()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.LuckyRollStartTime && curtime < svrCfg.LuckyRollEndTime)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenSignIn()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.FestivalSignInStart && curtime < svrCfg.FestivalSignInEnd)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenFestivalMonster()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.FestivalMonsterStart && curtime < svrCfg.FestivalMonsterEnd)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenFestivalDrop()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.FestivalDropStart && curtime < svrCfg.FestivalDropEnd)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenRandomShop()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.FesRandomShopStartTime && curtime < svrCfg.FesRandomShopEndTime)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenCarnical()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.FesCarnivalStartTime && curtime < svrCfg.FesCarnivalEndTime)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenExpAddAct()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.ExpAddStartTime && curtime < svrCfg.ExpAddEndTime)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenFesGroupPoint()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.FesGroupPointStartTime && curtime < svrCfg.FesGroupPointEndTime)
		{
			return true;
		}
		return false;
	}
	
	public bool IsOpenSnowCarvinalPoint()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.SnowCarvinalStartTime && curtime < svrCfg.SnowCarvinalEndTime)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenFestivalShop()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curtime >= svrCfg.FestivalShopStart && curtime < svrCfg.FestivalShopEnd)
        {
            return true;
        }
        return false;
    }

	//限时抢购
	public bool IsOpenXianShiQiangGou()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (curtime >= svrCfg.XianShiQiangGouOpenTime && curtime < svrCfg.XianShiQiangGouEndTime)
		{
			return true;
		}
		return false;
	}

    public bool IsOpenActivityReCharge()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curtime >= svrCfg.ActivityRechargeStart && curtime < svrCfg.ActivityRechargeEnd)
        {
            return true;
        }
        return false;
    }

    public bool IsOpenActivityFireWorks()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime* 10000);
        if (curtime >= svrCfg.ActivityFireWorksStart && curtime < svrCfg.ActivityFireWorksEnd)
        {
            return true;
        }
        return false;
     
    }

    public bool IsOpenActivityAllPeople()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime* 10000);
        if (curtime >= svrCfg.ActivityAllPeopleStart && curtime < svrCfg.ActivityAllPeopleEnd)
        {
            return true;
        }
        return false;
    }

	public bool IsOpenActivityRank()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime*10000);
		if(curtime >= svrCfg.ActivityRankStart && curtime < svrCfg.ActivityRankEnd)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// The four recharge and consume checks, TianXingBaoGe and TreasurePlace use a closed interval.
    /// They stay true at exactly the end time.
    /// </summary>
    public bool IsOpenOneRecharge()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curtime >= svrCfg.OneRechargeStartTime && curtime <= svrCfg.OneRechargeEndTime)
        {
            return true;
        }
        return false;
    }
    public bool IsOpenOneConsume()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curtime >= svrCfg.OneConsumeStartTime && curtime <= svrCfg.OneConsumeEndTime)
        {
            return true;
        }
        return false;
    }
    public bool IsOpenTotalConsume()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curtime >= svrCfg.TotalConsumeStartTime && curtime <= svrCfg.TotalConsumeEndTime)
        {
            return true;
        }
        return false;
    }
    public bool IsOpenTotalRecharge()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curtime >= svrCfg.TotalRechargeStartTime && curtime <= svrCfg.TotalRechargeEndTime)
        {
            return true;
        }
        return false;
    }

    public bool IsTianXingBaoGe()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		// Besides the time window, the player must be level 60 or above. A lower-level player gets
		// false even while the window is open.
		if (curtime >= svrCfg.TianXingBaoGeStartTime && curtime <= svrCfg.TianXingBaoGeEndTime && GameManager.gameManager.PlayerDataPool.AttrData.Level >= 60)
		{
			return true;
		}
		return false;
	}

	public bool IsOpenTreasurePlace()
	{
		var svrCfg = GameManager.gameManager.ServerCfg;
		// This check takes its time from TimeCheckHelp rather than converting
		// ServerTimeHelper.CurServerTime as the other checks do.
		DateTime curtime = TimeCheckHelp.GetCurServerDateTime();
		if (curtime >= svrCfg.TreasurePlaceStartTime && curtime <= svrCfg.TreasurePlaceEndTime)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs for every OnShowUI event but does nothing unless the name matches this panel. It
	/// refreshes red points, destroys the tab of each closed activity, shows the tab of each open
	/// one and resizes the grid. It then subscribes the switch handlers, which OnDisable removes.
	/// </summary>
	public void HandleOnEnable(string str)
	{
		if (!IsEqualObjName(str)) return ;

        // Red points are refreshed before any tags are destroyed. CheckRedPoint tolerates
        // red-point objects that are missing or already destroyed.
        CheckRedPoint();
        CEventManager.Instance.RegisterEvent(EEventType.PushCheckRedPoint, CheckRedPoint);
        if (!IsOpenActivityReCharge())//充值返利
        {
            // DestroyImmediate removes the tag now rather than at the end of the frame, so the
            // Reposition call at the end of this method runs after the removal. A destroyed tag is
            // gone for the rest of the window's life even if the activity opens later.
            GameObject.DestroyImmediate(m_RechargeGiftTag);
        }
		else
		{
			m_RechargeGiftTag.SetActive(true);
		}
		if (!IsOpenActivityFireWorks())//合服烟花
        {
            GameObject.DestroyImmediate(m_FireWorksTag);
        }
		else
		{
			m_FireWorksTag.SetActive(true);
		}
		if (!IsOpenActivityAllPeople())//全服福利
        {
            GameObject.DestroyImmediate(m_AllPeopleTag);
        }
		else
		{
			m_AllPeopleTag.SetActive(true);
		}
		if(!IsOpenSignIn())//端午打卡领礼
		{
			GameObject.DestroyImmediate(m_FestivalSignInTag);
		}
		else
		{
			m_FestivalSignInTag.SetActive(true);
		}

		if(!IsOpenSpringFestivalShop())//限时商城
		{
			GameObject.DestroyImmediate(m_SpringFestivalShopTag);
		}
		else
		{
			m_SpringFestivalShopTag.SetActive(true);
		}
		if(!IsOpenLuckyRoll())//幸运大乐透-任务
		{
			GameObject.DestroyImmediate(m_RollMissionTag);
		}
		else
		{
			m_RollMissionTag.SetActive(true);
		}
		
		if(!IsOpenLuckyRoll())//幸运大乐透
		{
			GameObject.DestroyImmediate(m_LuckyRollTag);
		}
		else
		{
			m_LuckyRollTag.SetActive(true);
		}
		
		if(!IsOpenFestivalMonster())//逗吃奖励
		{
			GameObject.DestroyImmediate(m_FestivalMonsterTag);
		}
		else
		{
			m_FestivalMonsterTag.SetActive(true);
		}

		if(!IsOpenFestivalDrop())//端午掉落奖励
		{
			GameObject.DestroyImmediate(m_FestivalDropTag);
		}
		else
		{
			m_FestivalDropTag.SetActive(true);
		}
		
		
		if(!IsOpenFestivalShop())//端午商城
		{
			GameObject.DestroyImmediate(m_FestivalShopTag);
		}
		else
		{
			m_FestivalShopTag.SetActive(true);
		}	
		if(!IsOpenRandomShop())//随机商店奖励
		{
			GameObject.DestroyImmediate(m_RandomShopTag);
		}
		else
		{
			m_RandomShopTag.SetActive(true);
		}
		
		if(!IsOpenCarnical())//嘉年华
		{
			GameObject.DestroyImmediate(m_CarnicalTag);
		}
		else
		{
			m_CarnicalTag.SetActive(true);
		}

		if(!IsOpenExpAddAct())//倍数经验副本
		{
			GameObject.DestroyImmediate(m_ExpAddActTag);
		}
		else
		{
			m_ExpAddActTag.SetActive(true);
		}
		if(!IsOpenFesGroupPoint())//节日返利
		{
			GameObject.DestroyImmediate(m_FesGroupPointTag);
		}
		else
		{
			m_FesGroupPointTag.SetActive(true);
		}
		
		if (!IsOpenActivityRank())//消费排行
        {
            GameObject.DestroyImmediate(m_RankTag);
        }
		else
		{
			m_RankTag.SetActive(true);
		}
        if (!IsOpenOneRecharge())//单笔充值
        {
            GameObject.DestroyImmediate(m_OneRechargeTag);
        }
		else
		{
			m_OneRechargeTag.SetActive(true);
            // Table rows 101 to 104 belong to single recharge, single consume, total recharge and
            // total consume. SetActiveContentTab writes the same four ids into
            // PlayerDataPool.RechargeAndConsume.
            var data = DataInstance<Tab_RechargeAndConsumeBase>.Instance.GetDataById(101);
            if (data != null)
            {
                // The mission data value stored under the row's RewardMD id is used as the id of
                // the reward row. That reward row supplies the tab's caption.
                int index = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.RewardMD);
                var rewardData = DataInstance<Tab_RechargeAndConsumeReward>.Instance.GetDataById(index);
                if (rewardData != null)
                {
                    // The same caption goes on both the selected and unselected looks, so the tab
                    // text does not change when it is highlighted. Both child paths must exist
                    // under the tag.
                    m_OneRechargeTag.transform.Find("InactiveBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                    m_OneRechargeTag.transform.Find("ActivityBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                }
            }
        }
        if (!IsOpenOneConsume())//单笔消费
        {
            GameObject.DestroyImmediate(m_OneConsumeTag);
        }
		else
		{
			m_OneConsumeTag.SetActive(true);
            var data = DataInstance<Tab_RechargeAndConsumeBase>.Instance.GetDataById(102);
            if (data != null)
            {
                int index = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.RewardMD);
                var rewardData = DataInstance<Tab_RechargeAndConsumeReward>.Instance.GetDataById(index);
                if (rewardData != null)
                {
                    m_OneConsumeTag.transform.Find("InactiveBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                    m_OneConsumeTag.transform.Find("ActivityBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                }
            }
        }
        if (!IsOpenTotalRecharge())//累计充值
        {
            GameObject.DestroyImmediate(m_TotalRechargeTag);
        }
		else
		{
			m_TotalRechargeTag.SetActive(true);
            var data = DataInstance<Tab_RechargeAndConsumeBase>.Instance.GetDataById(103);
            if (data != null)
            {
                int index = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.RewardMD);
                var rewardData = DataInstance<Tab_RechargeAndConsumeReward>.Instance.GetDataById(index);
                if (rewardData != null)
                {
                    m_TotalRechargeTag.transform.Find("InactiveBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                    m_TotalRechargeTag.transform.Find("ActivityBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                }
            }
        }
        if (!IsOpenTotalConsume())//累计消费
        {
            GameObject.DestroyImmediate(m_TotalConsumeTag);
        }
		else
		{
			m_TotalConsumeTag.SetActive(true);
            var data = DataInstance<Tab_RechargeAndConsumeBase>.Instance.GetDataById(104);
            if (data != null)
            {
                int index = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)data.RewardMD);
                var rewardData = DataInstance<Tab_RechargeAndConsumeReward>.Instance.GetDataById(index);
                if (rewardData != null)
                {
                    m_TotalConsumeTag.transform.Find("InactiveBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                    m_TotalConsumeTag.transform.Find("ActivityBtn/InactiveTxt").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + rewardData.NameStrId + "}");
                }
            }
        }
        if (!IsTianXingBaoGe())//天行豹阁
        {
            GameObject.DestroyImmediate(m_TianXingBaoGeTag);
        }
		else
		{
			m_TianXingBaoGeTag.SetActive(true);
		}
        if (!IsOpenXianShiQiangGou())//限时抢购
        {
            GameObject.DestroyImmediate(m_XianShiQiangGouTag);
        }
		else
		{
			m_XianShiQiangGouTag.SetActive(true);
		}
		// The treasure place tag is only destroyed when closed. There is no SetActive(true)
		// branch, so an open tag keeps whatever active state it already had.
		if(!IsOpenTreasurePlace())//藏宝所
		{
			GameObject.DestroyImmediate(m_TreasurePlaceTag);
		}
		if (!IsOpenSnowCarvinalPoint())//雪域嘉年华
		{
			GameObject.DestroyImmediate(m_SnowCarnivalTag);
		}
		else
		{
			m_SnowCarnivalTag.SetActive(true);
		}
		// Re-lays out the grid after all the tag changes above.
		m_Grid.Reposition();
		// These handlers are added on every matching show event. Each of them returns early while
		// m_Grid is null.
		CEventManager.Instance.RegisterEvent(EEventType.OpenFestivalShop, SwitchShop);
		CEventManager.Instance.RegisterEvent(EEventType.OpenFireWorks, SwitchFireWorks);
		CEventManager.Instance.RegisterEvent(EEventType.OpenLuckyRoll, SwitchLuckyRoll);
		
		CEventManager.Instance.RegisterEvent(EEventType.OnUI_SwitchTreasurePlacePanel, SwicthTreasurePlacePanel);

		CEventManager.Instance.RegisterEvent(EEventType.XianYuPanelTag_XianShiQiangGou, SwitchXianShiQiangGouOnClick);
		CEventManager.Instance.RegisterEvent(EEventType.XianYuPanelTag_TianXingBaoGe, SwitchTianXingBaoGeOnClick);
		CEventManager.Instance.RegisterEvent(EEventType.XianYuPanelTag_JingCaiHuoDong, SwitchJingCaiHuoDong);
		CEventManager.Instance.RegisterEvent(EEventType.OnUI_SwitchCarnicalPanel, SwicthCarnical);
		CEventManager.Instance.RegisterEvent(EEventType.OnUI_SwitchDuanWuPanel, SwicthDuanWuPanel);
	}

	/// <summary>
	/// Removes the handlers that HandleOnEnable added. The OnShowUI handler stays subscribed, so
	/// showing the UI again runs HandleOnEnable and subscribes them again.
	/// </summary>
	public void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenFestivalShop, SwitchShop);
        CEventManager.Instance.UnRegisterEvent(EEventType.PushCheckRedPoint, CheckRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenFireWorks, SwitchFireWorks);
		CEventManager.Instance.UnRegisterEvent(EEventType.OpenLuckyRoll, SwitchLuckyRoll);
		CEventManager.Instance.UnRegisterEvent(EEventType.OnUI_SwitchTreasurePlacePanel, SwicthTreasurePlacePanel);
		CEventManager.Instance.UnRegisterEvent(EEventType.XianYuPanelTag_XianShiQiangGou, SwitchXianShiQiangGouOnClick);
		CEventManager.Instance.UnRegisterEvent(EEventType.XianYuPanelTag_TianXingBaoGe, SwitchTianXingBaoGeOnClick);
		CEventManager.Instance.UnRegisterEvent(EEventType.XianYuPanelTag_JingCaiHuoDong, SwitchJingCaiHuoDong);
		CEventManager.Instance.UnRegisterEvent(EEventType.OnUI_SwitchCarnicalPanel, SwicthCarnical);
		CEventManager.Instance.UnRegisterEvent(EEventType.OnUI_SwitchDuanWuPanel, SwicthDuanWuPanel);
    }
	/// <summary>
	/// 元宝投资
	/// </summary>
	/// <returns></returns>
	public bool IsCanYuanBaoInvest()
	{
		// The mission value under the VIP-invest id names the active invest category. A category
		// missing from the type table closes UI 340 and returns false.
		int VIPInvestIndex = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_VIPInvest);
		// 大类ID的合法性（vip投资已开启）
		if (DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(VIPInvestIndex) == null)
		{
			UIManager.CloseUI(340);
			return false;
		}

		// Scans every invest entry and keeps those whose ID / 100 equals the category. For
		// example, ID 305 belongs to category 3 with index 5. It returns true at the first index
		// that GetYuanBaoInvest reports as unclaimed.
		foreach (var va in DataInstance<Tab_YuanBaoInvest>.Instance.GetData())
		{
			// 同属于某一大类
			if (va.Value.ID / YuanBaoInvestOpen == VIPInvestIndex)
			{
				int Level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
				int Index = va.Value.ID % YuanBaoInvestOpen;
				if (GetYuanBaoInvest(Index))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Tests one bit of the daily flag mission value. For index 5 it masks with 1 &lt;&lt; 5 = 32.
	/// A clear bit counts as not yet claimed and returns true; a set bit returns false.
	/// </summary>
	public bool GetYuanBaoInvest(int Index)
	{
		// 从数据库获取已领取情况   
		if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_VIPInvestDayFlag) & (1 << Index)) == 0)
		{
			return true;
		}
		return false;
	}


    /// <summary>
    /// Hides every content panel. It does not change tab buttons or m_currentTabIndex.
    /// </summary>
    private void CloseAllPanel()
    {
		m_FestivalSignInPanel.SetActive(false);
		m_RechargeAndConsumePanel.SetActive(false);
        m_RechargePanel.SetActive(false);
        m_RankPanel.SetActive(false);
        m_AllPeoplePanel.SetActive(false);
        m_FireWorkPanel.SetActive(false);
        m_FestivalMonsterPanel.SetActive(false);
		m_FestivalShopPanel.SetActive(false);
		m_RandomShopPanel.SetActive(false);
		m_CarnicalPanel.SetActive(false);
		m_ExpAddActPanel.SetActive(false);
		m_XianShiQiangGouPanel.SetActive(false);
		m_TianXingBaoGePanel.SetActive(false);
		m_TreasurePlacePanel.SetActive(false);
		m_FestivalDropPanel.SetActive(false);
		m_FesGroupPointPanel.SetActive(false);
		m_SnowCarnivalPanel.SetActive(false);
		m_SpringFestivalShopPanel.SetActive(false);
		m_RollMissionPanel.SetActive(false);
		m_LuckyRollPanel.SetActive(false);
		// Stops the lucky-roll logic even when its panel was not showing. Every tab switch
		// therefore resets any roll in progress.
		m_LuckyRoll.StopRollAndClear();
    }

    /// <summary>
    /// Makes the given tab the only one showing. It hides all panels, resets every tab button to
    /// its unselected look, highlights the chosen tab and shows its panel. It then stores the tab
    /// as current and in the UI cache.
    /// </summary>
    private void SetActiveContentTab(EXianYuPanelTag tabIndex)
    {
        CloseAllPanel();

        // Every child of RightTabBtns must have both ActivityBtn and InactiveBtn children, since
        // they are used without null checks.
        for (int i = 0; i < RightTabBtns.transform.childCount; i++)
        {
            RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
        }

		// The tab child is looked up by the enum's name. For example, FestivalShop looks for
		// "FestivalShop/ActivityBtn". When it is not found, the window closes and
		// m_currentTabIndex keeps its old value.
		if(RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn") == null)
		{
			UIManager.CloseUI(340);
			return;
		}

		RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
        RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);

        // Enum values with no case still highlight their tab and are recorded as current, but no
        // panel is shown.
        switch (tabIndex)
		{
			case EXianYuPanelTag.FestivalSignIn:
			{
				m_FestivalSignInPanel.SetActive(true);
				SetTabBtn(m_FestivalSignInTag.transform, true);
				break;
			}
			case EXianYuPanelTag.OneRecharge:
			{
				// All four recharge and consume tabs share one panel. The id written here, 101 to
				// 104, tells that panel which table row to show.
				GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 101;
				RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
				RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
				m_RechargeAndConsumePanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.OneConsume:
			{
				GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 102;
				m_RechargeAndConsumePanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.TotalRecharge:
			{
				GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 103;
				m_RechargeAndConsumePanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.TotalConsume:
			{
				GameManager.gameManager.PlayerDataPool.RechargeAndConsume = 104;
				m_RechargeAndConsumePanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.Rechage:
			{
				m_RechargePanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.Rank:
			{
				m_RankPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.AllPeople:
			{
				m_AllPeoplePanel.SetActive(true);
				// Opening the all-people tab also fires MissionInitAll so that mission-driven
				// content is rebuilt.
				CEventManager.Instance.FireEvent(EEventType.MissionInitAll);
				break;
			}
			case EXianYuPanelTag.FireWorks:
			{
				SetTabBtn(m_FireWorksTag.transform, true);
				m_FireWorkPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.FestivalMonster:
			{
				SetTabBtn(m_FestivalMonsterTag.transform, true);
				m_FestivalMonsterPanel.SetActive(true);
				break;
			}
            case EXianYuPanelTag.FestivalShop:
            {
				SetTabBtn(m_FestivalShopTag.transform, true);
                m_FestivalShopPanel.SetActive(true);
                break;
            }
			case EXianYuPanelTag.XianShiQiangGou:
			{
				m_XianShiQiangGouPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.TianXingBaoGe:
			{
				m_TianXingBaoGePanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.TreasurePlace:
			{
				m_TreasurePlacePanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.FestivalDrop:
			{
				SetTabBtn(m_FestivalDropTag.transform, true);
				m_FestivalDropPanel.SetActive(true);
				break;
			}	
			case EXianYuPanelTag.RandomShop:
			{
				m_RandomShopPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.Carnical:
            {
                m_CarnicalPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.ExpAddAct:
            {
                m_ExpAddActPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.FesGroupPoint:
			{
				m_FesGroupPointPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.Snowcarnival:
			{
				m_SnowCarnivalPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.SpringFestivalShop:
			{
				m_SpringFestivalShopPanel.SetActive(true);
				break;
			}
			case EXianYuPanelTag.RollMission:
			{
				m_RollMissionPanel.SetActive(true);
				// The roll-mission panel is initialized each time it is selected, not only once.
				m_RollMission.InitPanel();
				break;
			}
			case EXianYuPanelTag.LuckyRoll:
			{
				m_LuckyRollPanel.SetActive(true);
				break;
			}
		}

        // The current tab is recorded only after a successful switch. Start later reads the cache
        // back and reduces it modulo 30.
        m_currentTabIndex = tabIndex;
		UIManager.AddCacheUIInfo((int)m_currentTabIndex);

		m_Grid.Reposition();
		m_bLoading = false;
	}
	/// <summary>
	/// Sets the selected look (nActive true) or unselected look on one tag. A missing child is
	/// skipped instead of failing.
	/// </summary>
	private void SetTabBtn(Transform trans, bool nActive)
	{
		Transform tmpTrans = null;
		tmpTrans = trans.Find("InactiveBtn");
		if(tmpTrans != null)
		{
			tmpTrans.gameObject.SetActive(!nActive);
		}
		tmpTrans = trans.Find("ActivityBtn");
		if(tmpTrans != null)
		{
			tmpTrans.gameObject.SetActive(nActive);
		}
	}
    private void SwitchTab(EXianYuPanelTag type)
    {
        SetActiveContentTab(type);
    }

    /// <summary>
    /// Handler for the OpenFestivalShop event. It does nothing before InitInspector has run or when
    /// the shop's time window is closed.
    /// </summary>
    public void SwitchShop()
    {
        if (m_Grid == null) return;
        if(IsOpenFestivalShop())
		{
			SwitchTab(EXianYuPanelTag.FestivalShop);
		}
    }

    public void SwitchFireWorks()
    {
        if (m_Grid == null) return;

        if (IsOpenActivityFireWorks())
        {
            SwitchTab(EXianYuPanelTag.FireWorks);
        }
    }

	public void SwitchLuckyRoll()
    {
        if (m_Grid == null) return;

        if (IsOpenLuckyRoll())
        {
            SwitchTab(EXianYuPanelTag.LuckyRoll);
        }
    }
	
	//单笔充值
	public void SwitchOneRechargeOnClick()
	{
		// These four helpers switch without checking the time window. SwitchJingCaiHuoDong checks
		// it before calling them.
		SwitchTab(EXianYuPanelTag.OneRecharge);
	}
	
	public void SwitchOneConsumeOnClick()
	{
		SwitchTab(EXianYuPanelTag.OneConsume);
	}
	
	public void SwitchTotalRechargeOnClick()
	{
		SwitchTab(EXianYuPanelTag.TotalRecharge);
	}
	
	public void SwitchTotalConsumeOnClick()
	{
		SwitchTab(EXianYuPanelTag.TotalConsume);
	}
	//天行豹阁
	public void SwitchTianXingBaoGeOnClick()
	{
		// These event handlers return early until InitInspector has set m_Grid, but do not check
		// the activity's time window.
		if (m_Grid == null) return;

		SwitchTab(EXianYuPanelTag.TianXingBaoGe);
	}
	//限时抢购
	public void SwitchXianShiQiangGouOnClick()
	{
		if (m_Grid == null) return;

		SwitchTab(EXianYuPanelTag.XianShiQiangGou);
	}

	public void SwicthTreasurePlacePanel()
	{
		if (m_Grid == null) return;
		
		SwitchTab(EXianYuPanelTag.TreasurePlace);
	}

	public void SwicthDuanWuPanel()
	{
		if (m_Grid == null) return;
		SwitchTab(EXianYuPanelTag.FestivalSignIn);
	}
	/// <summary>
	/// Bound to a button and does not check m_Grid or the time window.
	/// </summary>
	public void SwicthRandomShopPanel()
	{
		SwitchTab(EXianYuPanelTag.RandomShop);
	}
	
	public void SwicthCarnical()
    {
        if (m_Grid == null) return;

        if (IsOpenCarnical())
        {
            SwitchTab(EXianYuPanelTag.Carnical);
        }
    }

    public void SwitchExpAddAct()
    {
        SwitchTab(EXianYuPanelTag.ExpAddAct);
    }

	public void OnClickClose()
	{
		// Hides the container first so that nothing from this panel stays visible, then plays a
		// sound and closes UI 340.
		m_panelContainer.SetActive(false);
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        UIManager.CloseUI(340);
	}

	/// <summary>
	/// Opens the first open activity among single recharge, single consume, total recharge and
	/// total consume, in that order. When none is open it does nothing.
	/// </summary>
	public void SwitchJingCaiHuoDong()
	{
		if (m_Grid == null) return;
		
		if(IsOpenOneRecharge())
		{
			SwitchOneRechargeOnClick();
			return;
		}
		if(IsOpenOneConsume())
		{
			SwitchOneConsumeOnClick();
			return;
		}
		if(IsOpenTotalRecharge())
		{
			SwitchTotalRechargeOnClick();
			return;
		}
		if(IsOpenTotalConsume())
		{
			SwitchTotalConsumeOnClick();
			return;
		}
	}

	/// <summary>
	/// Puts every tab in the unselected look, then highlights the current tab again. When it is
	/// NONE or its tab has been removed, all tabs stay unselected.
	/// </summary>
	public void RemakeBtn()
	{
		for (int i = 0; i < RightTabBtns.transform.childCount; i++)
		{
			RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
			RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
		}
		if (m_currentTabIndex != EXianYuPanelTag.NONE && RightTabBtns.transform.Find(m_currentTabIndex.ToString()) != null)
		{
			RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);
			RightTabBtns.transform.Find(m_currentTabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
		}
	}

	//切换充值返利按钮
	public void SwitchRechargeTag()
	{
		// The click handlers below all follow one pattern. They restore the highlight on the
		// current tab, then open the clicked tab only if it differs. Clicking the tab already
		// shown does not reopen its panel.
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.Rechage)
		{
			SetActiveContentTab(EXianYuPanelTag.Rechage);
		}
	}

	//合服烟花按钮
	public void SwitchFireWorkTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.FireWorks)
		{
			SetActiveContentTab(EXianYuPanelTag.FireWorks);
		}
	}

	public void SwitchAllPeopleTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.AllPeople)
		{
			SetActiveContentTab(EXianYuPanelTag.AllPeople);
		}
	}

	public void SwitchFesGroupPointTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.FesGroupPoint)
		{
			SetActiveContentTab(EXianYuPanelTag.FesGroupPoint);
		}
	}

	//幸运大乐透
	public void SwitchLuckyRollTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.LuckyRoll)
		{
			SetActiveContentTab(EXianYuPanelTag.LuckyRoll);
		}
	}

	//幸运大乐透-任务
	public void SwitchRollMissionTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.RollMission)
		{
			SetActiveContentTab(EXianYuPanelTag.RollMission);
		}
	}
	
	
	public void SwitchSnowCarnivalTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.Snowcarnival)
		{
			SetActiveContentTab(EXianYuPanelTag.Snowcarnival);
		}
	}
	
	public void SwitchSpringFestivalShopTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.SpringFestivalShop)
		{
			SetActiveContentTab(EXianYuPanelTag.SpringFestivalShop);
		}
	}

	public void SwitchRankTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.Rank)
		{
			SetActiveContentTab(EXianYuPanelTag.Rank);
		}
	}

	//端午逗怪奖励
	public void SwitchFestivalMonsterTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.FestivalMonster)
		{
            SetActiveContentTab(EXianYuPanelTag.FestivalMonster);
		}
	}

	
	public void SwitchFestivalDropTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.FestivalDrop)
		{
			SetActiveContentTab(EXianYuPanelTag.FestivalDrop);
		}
	}	
	
	//端午商城
	public void SwitchFestivalShopTag()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.FestivalShop)
		{
            SetActiveContentTab(EXianYuPanelTag.FestivalShop);
        }
    }

	public void SwitchOneRecharge()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.OneRecharge)
		{
			SetActiveContentTab(EXianYuPanelTag.OneRecharge);
		}
	}
	
	public void SwitchOneConsume()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.OneConsume)
		{
			SetActiveContentTab(EXianYuPanelTag.OneConsume);
		}
	}
	
	public void SwitchTotalRecharge()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.TotalRecharge)
		{
			SetActiveContentTab(EXianYuPanelTag.TotalRecharge);
		}
	}
	
	public void SwitchTotalConsume()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.TotalConsume)
		{
			SetActiveContentTab(EXianYuPanelTag.TotalConsume);
		}
	}
	
	public void SwitchTianXingBaoGe()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.TianXingBaoGe)
		{
			SetActiveContentTab(EXianYuPanelTag.TianXingBaoGe);
		}
	}
	
	public void SwitchXianShiQiangGou()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.XianShiQiangGou)
		{
			SetActiveContentTab(EXianYuPanelTag.XianShiQiangGou);
		}
	}
	
	public void SwitchFestivalSignIn()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.FestivalSignIn)
		{
			SetActiveContentTab(EXianYuPanelTag.FestivalSignIn);
		}
	}

	public void SwitchTreasurePlace()
	{
		RemakeBtn();
		if (m_currentTabIndex != EXianYuPanelTag.TreasurePlace)
		{
			SetActiveContentTab(EXianYuPanelTag.TreasurePlace);
		}
	}


    /// <summary>
    /// Maps a tab object name to a tab. Any name not listed, including null, falls back to Rechage.
    /// For example, "VIPInvestTag" maps to FireWorks.
    /// </summary>
    private EXianYuPanelTag GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
			case "YueKaTag":
                return EXianYuPanelTag.Rechage;
            case "VIPInvestTag":
                return EXianYuPanelTag.FireWorks;
            case "Recharge":
				return EXianYuPanelTag.AllPeople;
			case "YuanBaoInvestTag":
				return EXianYuPanelTag.Rank;
			case "OneRechargeTag":
				return EXianYuPanelTag.OneRecharge;
			case "OneConsumeTag":
				return EXianYuPanelTag.OneConsume;
			case "TotalRechargeTag":
				return EXianYuPanelTag.TotalRecharge;
			case "TotalConsumeTag":
				return EXianYuPanelTag.TotalConsume;
			case "TianXingBaoGeTag":
				return EXianYuPanelTag.TianXingBaoGe;
			case "XianShiQiangGouTag":
				return EXianYuPanelTag.XianShiQiangGou;
			case "FestivalSignInTag":
				return EXianYuPanelTag.FestivalSignIn;
			case "TreasurePlaceTag":
				return EXianYuPanelTag.TreasurePlace;
			case "FestivalMonsterTag":
				return EXianYuPanelTag.FestivalMonster;
		    case "FestivalDropTag":
		        return EXianYuPanelTag.FestivalDrop;
			case "FestivalShopTag":
				return EXianYuPanelTag.FestivalShop;
			case "SnowcarnivalTag":
				return EXianYuPanelTag.Snowcarnival;
			default:
				return EXianYuPanelTag.Rechage;
		}
	}
	
	/// <summary>
	/// 红点检测
	/// </summary>
	private void CheckRedPoint()
	{
		// Skipped until InitInspector has run.
		if (m_Grid == null) return;

		// Each refresh also sends a new rank query to the server.
		GetActivityRankData();
        bool showRechargeGift = GameManager.gameManager.UpAndRedPointManager.CheckActivityReCharge();
		// Unity's overloaded == treats destroyed objects as null, so red points inside destroyed
		// tags are skipped. Only the check result is computed in that case.
		if (m_RechargeGiftRedPoint != null)
		{
			m_RechargeGiftRedPoint.SetActive(showRechargeGift);
		}
		
		bool showAllPeople = GameManager.gameManager.UpAndRedPointManager.CheckActivityAllPeople();
		if (m_AllPeopleRedPoint != null)
		{
			m_AllPeopleRedPoint.SetActive(showAllPeople);
		}
		
		bool showOneRecharge = GameManager.gameManager.UpAndRedPointManager.CheckOneRechargeRedPoint();
		if (m_OneRechargeRedPoint != null)
		{
			m_OneRechargeRedPoint.SetActive(showOneRecharge);
		}
		bool showOneConsume = GameManager.gameManager.UpAndRedPointManager.CheckOneConsumeRedPoint();
		if (m_OneConsumeRedPoint != null)
		{
			m_OneConsumeRedPoint.SetActive(showOneConsume);
		}
		bool showTotalRecharge = GameManager.gameManager.UpAndRedPointManager.CheckTotalRechargeRedPoint();
		if (m_TotalRechargeRedPoint != null)
		{
			m_TotalRechargeRedPoint.SetActive(showTotalRecharge);
		}
		bool showTotalConsume = GameManager.gameManager.UpAndRedPointManager.CheckTotalConsumeRedPoint();
		if (m_TotalConsumeRedPoint != null)
		{
			m_TotalConsumeRedPoint.SetActive(showTotalConsume);
		}	
		
		bool showFestivalSignIn = GameManager.gameManager.UpAndRedPointManager.CheckFestivalSignIn();
		if (m_FestivalSignInRedPoint != null)
		{
			m_FestivalSignInRedPoint.SetActive(showFestivalSignIn);
		}
		
		bool showCarnical = GameManager.gameManager.UpAndRedPointManager.CheckFescarnical();
		if (m_CarnicalRedPoint != null)
		{
			m_CarnicalRedPoint.SetActive(showCarnical);
		}
		
		bool showFestivalShop = GameManager.gameManager.UpAndRedPointManager.CheckFestivalShop();
		if (m_FestivalShopRedPoint != null)
		{
			m_FestivalShopRedPoint.SetActive(showFestivalShop);
		}
		bool showTreasurePlace = GameManager.gameManager.UpAndRedPointManager.CheckTreasurePlace();
		if (m_TreasurePlaceRedPoint != null)
		{
			m_TreasurePlaceRedPoint.SetActive(showTreasurePlace);
		}
		bool showRollMission = GameManager.gameManager.UpAndRedPointManager.CheckRollMission();
		if (m_RollMissionRedPoint != null)
		{
			m_RollMissionRedPoint.SetActive(showRollMission);
		}
		bool showLuckyRoll = GameManager.gameManager.UpAndRedPointManager.CheckLuckyRoll();
		if (m_LuckyRollRedPoint != null)
		{
			m_LuckyRollRedPoint.SetActive(showLuckyRoll);
		}
	}
	/// <summary>
	/// Removes the OnShowUI subscription made in InitInspector, which OnDisable leaves in place.
	/// </summary>
	public override void Dispose()
	{
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnShowUI, HandleOnEnable);
	}
}
