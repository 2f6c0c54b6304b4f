/*
 * Drives an activity entry panel. It shows the ticket item's cost, works out the attempts left
 * from packed mission-data records, runs a cooldown countdown, and offers two actions: opening
 * another window with the copy scene and activity rows, or sending a request to enter the copy
 * scene. Awake binds widgets by index and subscribes to open/close UI events. Those events add and
 * remove a scene-load handler that recomputes the cooldown while this panel is open.
 * InitEnterPanel has to run before either button handler, because it caches the activity row and
 * the ticket flag that they read.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Events;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;


public class LiTianHuanJingEnterPanelLogic : EnterModelPanelLogic
{
	/// <summary>
	/// Seconds of cooldown left. ClearCopySceneCD sets it and CoolDown decrements it on each timer
	/// call.
	/// </summary>
	private int m_CDTime = 0;
	/// <summary>
	/// True while a cooldown is active. m_IsCD separately records whether the countdown timer
	/// already exists.
	/// </summary>
	private bool m_bIsCD = false;
	/// <summary>
	/// Whether the bag holds at least CostNum of the ticket item. InitEnterPanel computes it and
	/// Btn3OnClick reads it without recounting.
	/// </summary>
	private bool m_bIsEnougth = false;
	private bool m_bCanJoin = true;
	private bool m_IsCD = false;
	/// <summary>
	/// Activity row passed to InitEnterPanel; Btn2OnClick reads its MopUpID to find the level
	/// limit.
	/// </summary>
	private Tab_ActivityBase vActivityBase = null;


	/// <summary>
	/// Binds widgets by position in the prefab's AttributeList, so indices 0 to 20 must match that
	/// list's order. Btn2, Btn3 and the cooldown button get click handlers here; Btn1 gets none.
	/// </summary>
	void InitAttrbutes()
	{
		List<GameObject> listGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
		m_CopySceneName = listGameObj[0].GetComponent<UILabel>();
		m_TimeLimit = listGameObj[1].GetComponent<UILabel>();
		m_CountLimit = listGameObj[2].GetComponent<UILabel>();
		m_BuyAddBtn = listGameObj[3];
		m_TypeLimit = listGameObj[4].GetComponent<UILabel>();
		m_LevelLimit = listGameObj[5].GetComponent<UILabel>();
		m_CopySceneDesc = listGameObj[6].GetComponent<UILabel>();
		m_MenPiaoCtrl = CheckAndAddComp<UIItemCtrl>(listGameObj[7]);
		m_MenPiaoCost = listGameObj[8].GetComponent<UILabel>();
		m_CDObj = listGameObj[9];
		m_CDLabel = listGameObj[10].GetComponent<UILabel>();
		m_CopySceneScrollView = listGameObj[11].GetComponent<UIScrollView>();
		
		m_CopySceneGrid = listGameObj[12].GetComponent<UIGrid>();
		m_CopySceneGiftItemObj = listGameObj[13];

		m_LimitScrollView = listGameObj[14].GetComponent<UIScrollView>();

		m_LimitGift = listGameObj[15].GetComponent<UIGrid>();
		m_MopUpLimitItemObj = listGameObj[16];
		
		m_Btn1 = listGameObj[17];
		
		m_Btn2 = listGameObj[18];
		m_Btn2.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn2OnClick));
		
		m_Btn3 = listGameObj[19];
		m_Btn3.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn3OnClick));

		UIButton CDBtn = listGameObj[20].GetComponent<UIButton>();
		CDBtn.onClick.Add(new EventDelegate(CDBtnOnClick));
	}

	public override void Awake()
	{
		InitAttrbutes();
		// The panel is already showing when Awake runs, so this call registers the scene-load
		// handler now instead of waiting for the next OpenUI event.
		OnEnable(rootObj.name);
		// OpenUI and BeforeCloseUI carry a window name; OnEnable and OnDisable act only when it
		// matches this panel's root object.
		CEventManager.Instance.RegisterEvent<string>(EEventType.OpenUI, new MyEventHandler<string>(this.OnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.BeforeCloseUI, new MyEventHandler<string>(this.OnDisable));
	}

	void OnEnable(string s)
	{
		if (!IsEqualObjName(s))
		{
			return;
		}

		// Recomputes the cooldown whenever a scene starts loading while this panel is open.
		CEventManager.Instance.RegisterEvent(EEventType.SceneLoadStart, new MyEventHandler(this.ClearCopySceneCD));
	}

	void OnDisable(string s)
	{
		if (!IsEqualObjName(s))
		{
			return;
		}

		CEventManager.Instance.UnRegisterEvent(EEventType.SceneLoadStart, new MyEventHandler(this.ClearCopySceneCD));
	}

	public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
	{
		vActivityBase = vData;
		// m_CopySceneData is read only after this base call.
		base.InitEnterPanel(vData, bIsCanBuyCount, bIsNeedMenPiao);
		CItem Item = new CItem();
		Item.ItemId = m_CopySceneData.CostItemID;
		m_MenPiaoCtrl.ChangeItem(Item);
		// Clearing before adding keeps repeated InitEnterPanel calls from stacking click handlers
		// on the ticket icon.
		m_MenPiaoCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
		m_MenPiaoCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_MenPiaoCtrl.BtnOnClick));

		int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_CopySceneData.CostItemID);
		if (ItemNum < m_CopySceneData.CostNum)
		{
			m_bIsEnougth = false;
			// NGUI colour markup paints the owned count red when short; owning 1 of 3 shows
			// [ff0a0a]1[-]/3.
			m_MenPiaoCost.text = "[ff0a0a]" + ItemNum + "[-]" + "/" + m_CopySceneData.CostNum;
		}
		else
		{
			m_bIsEnougth = true;
			m_MenPiaoCost.text = ItemNum + "/" + m_CopySceneData.CostNum;
		}
		// Each record is packed as day stamp * 100 + count. The count from MDId is subtracted
		// below and the count from BuyAttendTimesMDID is added.
		int RefrushTime = (int)GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
		int NoRefrushTime = (int)GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
		int nTime = TimeCheckHelp.CheckRefreshTime(RefrushTime / 100, ERefreshType.OneDayNormalRefresh);
		int nPrizeFreq = GetAddJoninCount();
		
		// A count applies only when its day stamp equals nTime; otherwise it is dropped. Example:
		// Rounds 3, nPrizeFreq 0, RefrushTime 123402, NoRefrushTime 123401 and nTime 1234 give 3 +
		// 0 + 1 - 2 = 2.
		int ShengYuCiShu = 0;
		if (RefrushTime / 100 != nTime)
		{
			if (NoRefrushTime / 100 != nTime)
			{
				ShengYuCiShu = vData.Rounds + nPrizeFreq;
			}
			else
			{
				ShengYuCiShu = vData.Rounds + nPrizeFreq + NoRefrushTime % 100;
			}
		}
		else
		{
			if (NoRefrushTime / 100 != nTime)
			{
				ShengYuCiShu = vData.Rounds + nPrizeFreq - RefrushTime % 100;
			}
			else
			{ 
				ShengYuCiShu = vData.Rounds + nPrizeFreq + NoRefrushTime % 100 - RefrushTime % 100;
			}
		}

		ClearCopySceneCD();
		
		// With no attempts left the countdown widget is hidden even if a cooldown is running.
		if (ShengYuCiShu == 0)
		{
			m_CDObj.SetActive(false);
			m_bCanJoin = false;
		}
		else
		{
			m_bCanJoin = true;
		}
		m_Btn1.SetActive(false);
		m_Btn2.SetActive(true);
		m_Btn3.SetActive(true);
		m_Btn2.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669135}");
		m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669136}");
	}

	/// <summary>
	/// The cooldown start is an int packed as MMDDhhmmss with no year. For example, 315142005
	/// decodes to month 3, day 15, 14:20:05, and the year comes from the current server time.
	/// </summary>
	public void ClearCopySceneCD()
	{
		// Multiplying by 10000 turns milliseconds into DateTime's 100-nanosecond ticks.
		System.DateTime CurTime = new System.DateTime(ServerTimeHelper.CurServerTime * 10000L);
		int NowCD = (int)GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.CoolDownTimeMDID);
		int mSecond = 0;
		if (0 != NowCD)
		{
			int Year = CurTime.Year;
			int Month = NowCD / 100000000;
			int Day = (NowCD % 100000000 / 1000000);
			int Hour = NowCD % 1000000 / 10000;
			int Minute = NowCD % 10000 / 100;
			mSecond = NowCD % 100;

			System.DateTime m_DateTime = new System.DateTime(Year, Month, Day, Hour, Minute, mSecond);
			// Duration makes the gap absolute, so a start time later than now still yields a
			// positive span.
			System.TimeSpan span = CurTime.Subtract(m_DateTime).Duration();

			// A gap of an hour or more ends the cooldown without touching the CD widget.
			if (span.Days > 0 || span.Hours > 0)
			{
				m_CDTime = 0;
				m_bIsCD = false;
				return;
			}

			// Example: a CoolDownTime of 300 with a gap of 2 min 10 s (130 s) leaves 170 seconds.
			if (span.Minutes * 60 + span.Seconds < m_CopySceneData.CoolDownTime)
			{
				m_bIsCD = true;
				m_CDObj.SetActive(true);
				int CD = m_CopySceneData.CoolDownTime - (span.Minutes * 60 + span.Seconds);
				m_CDTime = CD;
				// The m_IsCD guard stops a second timer from starting when a scene load reruns
				// this during a countdown.
				if (!m_IsCD)
				{
					// Registered under the name that CoolDown uses to remove it once m_CDTime
					// reaches zero.
					Timer timer = TimerManager.Inst.CreateTimer(0, 1f, -1, false, this.CoolDown);
					timer.timerName = "LiTianHuanJingCDTimer";
					this.AddTimer2Comp(timer);
					m_IsCD = true;
				}


			}
			else
			{
				m_CDTime = 0;
				m_bIsCD = false;
				return;
			}
		}
		else
		{
			m_bIsCD = false;
			m_CDObj.SetActive(false);
		}
	}

	/// <summary>
	/// Shows m_CDTime as mm:ss before decrementing it, so 170 displays 02:50. The call that sees
	/// zero shows 00:00, hides the widget and removes the timer.
	/// </summary>
	private void CoolDown(object o)
	{
		int Minute = m_CDTime / 60;
		int Second = m_CDTime % 60;

		m_CDLabel.text = StrDictionary.GetClientDictionaryString("#{1669137}") + ((Minute < 10) ? "0" + Minute : "" + Minute) + ":" + ((Second < 10) ? "0" + Second : "" + Second);
		if (0 == m_CDTime)
		{
			m_bIsCD = false;
			m_CDObj.SetActive(false);
			RemoveTimer("LiTianHuanJingCDTimer");
			m_IsCD = false;
		}

		m_CDTime--;
	}

	public override void Btn2OnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		base.Btn2OnClick();

		//判断当前场景是否可以发起活动
		Tab_SceneClass RunningSceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
		if (null == RunningSceneData)
		{
			return;
		}
		// Launching is refused inside a copy map and in scene 101.
		if (RunningSceneData.Type == (int)ESceneType.CopyMap || RunningSceneData.SceneID == 101)
		{
			MessageTipManager.ShowTips(24018);
			return;
		}
		// Stays -1 when there is no mop-up row, so the level check passes at any level.
		int nLimitLevel = -1;

		Tab_MopUpBase MopUpData = DataInstance<Tab_MopUpBase>.Instance.GetDataById(vActivityBase.MopUpID);
		if (MopUpData != null)
		{
			nLimitLevel = MopUpData.LimitLvl;
		}
		if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nLimitLevel)
		{
			MessageTipManager.ShowTips(24042, nLimitLevel);
			return;
		}
		if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenIndex.FOI_TEAM_UNLOCK))
		{
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{86000}"));
			return;
		}

		//获取当前活动可获得次数
		int RefrushTime = (int)GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
		int NoRefrushTime = (int)GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
		int nTime = TimeCheckHelp.CheckRefreshTime(RefrushTime / 100, ERefreshType.OneDayNormalRefresh);
		// Attempts are limited only when the usage record's day stamp matches nTime; a stale
		// record applies no limit here.
		if (RefrushTime / 100 == nTime)
		{
			int ShengYuCiShu = 0;
			if (NoRefrushTime / 100 != nTime)
			{
				ShengYuCiShu = m_Data.Rounds + GetAddJoninCount() - RefrushTime % 100;
			}
			else
			{
				ShengYuCiShu = m_Data.Rounds + GetAddJoninCount() + NoRefrushTime % 100 - RefrushTime % 100;
			}

			// With no attempts left, window 228 opens and receives the copy scene row through
			// CopySceneCanEnterNumTip, and the flow stops.
			if (ShengYuCiShu == 0)
			{
				UIManager.ShowUI(228, (bSync, param) =>
				{
					CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.CopySceneCanEnterNumTip, m_CopySceneData);
				});
				return;
			}
		}

		if (RefrushTime == 0)
		{
			MessageTipManager.ShowTips(1669138);
			return;
		}

		// In the ShowUI callback, window 225 gets the copy scene row, the activity row and 0
		// through LiTianReadyCopySceneSet; panel 314 is then closed.
		UIManager.ShowUI(225, (bSync, param) =>
		   {
			   CEventManager.Instance.FireEvent<Tab_CopySceneLimit, Tab_ActivityBase, int>(EEventType.LiTianReadyCopySceneSet, m_CopySceneData, m_Data, 0);
		   });

		UIManager.CloseUI(314, true);
	}

	/// <summary>
	/// Checks run in order: level against MinLvl, the scene's CanEnterCopyScene flag, copy map or
	/// scene 101, IsCopySceneCD, then the cached ticket flag. Each failure returns, a missing scene
	/// row silently. Only when all pass are windows 142 and 314 closed and the enter request sent.
	/// </summary>
	public override void Btn3OnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		base.Btn3OnClick();

		//判断当前场景是否可以发起活动
		Tab_SceneClass RunningSceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
		if (null == RunningSceneData)
		{
			return;
		}

		//判断等级
		if (m_CopySceneData.MinLvl > GameManager.gameManager.PlayerDataPool.AttrData.Level)
		{
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", ""));
			return;
		}

		if (!RunningSceneData.CanEnterCopyScene)
		{
			MessageTipManager.ShowTips(8562, StrDictionary.GetClientDictionaryString("#{1669012}"));
			return;
		}

		if (RunningSceneData.Type == (int)ESceneType.CopyMap || RunningSceneData.SceneID == 101)
		{
			MessageTipManager.ShowTips(24021);
			return;
		}

		//判断时间CD
		if (GameManager.gameManager.IsCopySceneCD(m_CopySceneData.Id, true))
		{
			return;
		}
		// 所需物品是否足够
		if (null != m_CopySceneData)
		{
			// The flag reflects the bag at InitEnterPanel time; items gained later count only
			// after the panel is initialised again.
			if (!m_bIsEnougth)
			{
				Tab_CommonItem CostItemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_CopySceneData.CostItemID);
				if (null != CostItemData)
				{
					MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{24014}", CostItemData.Name));
				}
				return;
			}

			UIManager.CloseUI(142, true);
			UIManager.CloseUI(314, true);//关闭窗口
			CG_RequestGoToCopyScene EnterRequest = new CG_RequestGoToCopyScene();
			EnterRequest.CopySceneId = m_CopySceneData.Id;
			NetworkSystem.Instance.SendMessage(EnterRequest);
		}
	}

	/// <summary>
	/// The confirmation text is formatted with 50, and only the OK callback reaches DoClearCD.
	/// </summary>
	public override void CDBtnOnClick()
	{
		base.CDBtnOnClick();

		MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24008}", 50), "", () =>
		{ DoClearCD(); });
	}

	/// <summary>
	/// Drops the scene-load subscription and both UI-event subscriptions made in Awake, then nulls
	/// the widget references.
	/// </summary>
	public override void Dispose()
	{
		OnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OpenUI, new MyEventHandler<string>(this.OnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.BeforeCloseUI, new MyEventHandler<string>(this.OnDisable));
		m_CopySceneName = null;
		m_TimeLimit = null;
		m_CountLimit = null;
		m_BuyAddBtn = null;
		m_TypeLimit = null;
		m_LevelLimit = null;
		m_CopySceneDesc = null;
		m_MenPiaoCtrl = null;
		m_MenPiaoCost = null;
		m_CDObj = null;
		m_CDLabel = null;
		m_CopySceneScrollView = null;
		m_CopySceneGrid = null;
		m_CopySceneGiftItemObj = null;
		m_LimitScrollView = null;
		m_LimitGift = null;
		m_MopUpLimitItemObj = null;
		m_Btn1 = null;
		m_Btn2 = null;
		m_Btn3 = null;
	}
}
