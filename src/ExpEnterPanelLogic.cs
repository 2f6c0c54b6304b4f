/*
 * Drives an experience copy-scene entry panel on top of EnterModelPanelLogic. It binds the shared
 * widgets from an AttributeList, adds the ticket count and a cooldown countdown, and handles the
 * three action buttons, the buy button and the cooldown button. Awake registers for panel enable
 * and disable broadcasts, and those handlers subscribe or unsubscribe the refresh events only when
 * the broadcast names this panel's object; Dispose undoes both layers. Remaining entries are
 * computed in InitEnterPanel and again in UpdateCopyScene, and both set m_bCanJoin, which Btn1 to
 * Btn3 check before entering. The cooldown comes from a packed mission-data timestamp and is
 * counted down by a one-second timer.
 */
using System;
using Games.Item;
using Shark;
using UnityEngine;

public class ExpEnterPanelLogic : EnterModelPanelLogic
{
	/// <summary>
	/// Seconds of cooldown left; CoolDown displays it and then decrements it on each tick.
	/// </summary>
	private int m_CDTime;

	private bool m_bIsCD;

	private bool m_bIsEnougth;

	/// <summary>
	/// False only when the computed remaining entries are exactly zero; the buttons then refuse
	/// entry.
	/// </summary>
	private bool m_bCanJoin;

	/// <summary>
	/// True while a countdown timer exists, so ClearCopySceneCD does not create a second one.
	/// </summary>
	private bool m_IsCD;

	private void InitAttrbutes()
	{
		// Widgets are taken by index, so indices 0 to 20 must match the order of the prefab's
		// list; index 20 is a cooldown button whose object is not kept.
		AttributeList component = this.rootTransform.GetComponent<AttributeList>();
		this.m_CopySceneName = component.m_lstGameObj[0].GetComponent<UILabel>();
		this.m_TimeLimit = component.m_lstGameObj[1].GetComponent<UILabel>();
		this.m_CountLimit = component.m_lstGameObj[2].GetComponent<UILabel>();
		this.m_BuyAddBtn = component.m_lstGameObj[3];
		this.m_BuyAddBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.BuyAddCountBtnOnClick)));
		this.m_TypeLimit = component.m_lstGameObj[4].GetComponent<UILabel>();
		this.m_LevelLimit = component.m_lstGameObj[5].GetComponent<UILabel>();
		this.m_CopySceneDesc = component.m_lstGameObj[6].GetComponent<UILabel>();
		this.m_MenPiaoCtrl = base.CheckAndAddComp<UIItemCtrl>(component.m_lstGameObj[7], true, null);
		this.m_MenPiaoCost = component.m_lstGameObj[8].GetComponent<UILabel>();
		this.m_CDObj = component.m_lstGameObj[9];
		this.m_CDLabel = component.m_lstGameObj[10].GetComponent<UILabel>();
		this.m_CopySceneScrollView = component.m_lstGameObj[11].GetComponent<UIScrollView>();
		this.m_CopySceneGrid = component.m_lstGameObj[12].GetComponent<UIGrid>();
		this.m_CopySceneGiftItemObj = component.m_lstGameObj[13];
		this.m_LimitScrollView = component.m_lstGameObj[14].GetComponent<UIScrollView>();
		this.m_LimitGift = component.m_lstGameObj[15].GetComponent<UIGrid>();
		this.m_MopUpLimitItemObj = component.m_lstGameObj[16];
		this.m_Btn1 = component.m_lstGameObj[17];
		this.m_Btn1.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.Btn1OnClick)));
		this.m_Btn2 = component.m_lstGameObj[18];
		this.m_Btn2.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.Btn2OnClick)));
		this.m_Btn3 = component.m_lstGameObj[19];
		this.m_Btn3.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.Btn3OnClick)));
		component.m_lstGameObj[20].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CDBtnOnClick)));
	}

	public override void Awake()
	{
		this.InitAttrbutes();
		// Registers the refresh events at once, since the panel may already be enabled when Awake
		// runs; later enable and disable broadcasts are filtered by object name.
		this.HandleOnEnable(this.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ModelPanelOnEnable, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.ModelPanelOnDisable, new MyEventHandler<string>(this.HandleOnDisable));
	}

	private void HandleOnEnable(string str)
	{
		// Broadcasts carry an object name, and those for other panels are ignored.
		if (!base.IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.RegisterEvent(EEventType.ClearCopyScene, new MyEventHandler(this.ClearCopySceneCD));
		CEventManager.Instance.RegisterEvent(EEventType.RefreshCopySceneCount, new MyEventHandler(this.UpdateAfterBuyCopySceneCount));
		CEventManager.Instance.RegisterEvent(EEventType.OpenTeamListUI, new MyEventHandler(this.ShowTeamInfo));
	}

	private void HandleOnDisable(string str)
	{
		if (!base.IsEqualObjName(str))
		{
			return;
		}
		// Unregisters with new delegates bound to the same methods; delegates compare equal by
		// target and method, so these match the registered ones.
		CEventManager.Instance.UnRegisterEvent(EEventType.ClearCopyScene, new MyEventHandler(this.ClearCopySceneCD));
		CEventManager.Instance.UnRegisterEvent(EEventType.RefreshCopySceneCount, new MyEventHandler(this.UpdateAfterBuyCopySceneCount));
		CEventManager.Instance.UnRegisterEvent(EEventType.OpenTeamListUI, new MyEventHandler(this.ShowTeamInfo));
	}

	public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
	{
		// The base call must come first because it loads m_CopySceneData, which everything below
		// reads.
		base.InitEnterPanel(vData, bIsCanBuyCount, bIsNeedMenPiao);
		CItem cItem = new CItem();
		cItem.ItemId = this.m_CopySceneData.CostItemID;
		this.m_MenPiaoCtrl.ChangeItem(cItem);
		int itemCountByDataId = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.m_CopySceneData.CostItemID);
		// Fewer tickets than CostNum puts the owned count in a markup color tag and clears
		// m_bIsEnougth, which Btn3OnClick checks before entering.
		if (itemCountByDataId < this.m_CopySceneData.CostNum)
		{
			this.m_bIsEnougth = false;
			this.m_MenPiaoCost.text = string.Concat(new object[]
			{
				"[ff0a0a]",
				itemCountByDataId,
				"[-]/",
				this.m_CopySceneData.CostNum
			});
		}
		else
		{
			this.m_bIsEnougth = true;
			this.m_MenPiaoCost.text = string.Concat(itemCountByDataId, "/", this.m_CopySceneData.CostNum);
		}
		int joinRecord = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.MDId);
		int buyRecord = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.BuyAttendTimesMDID);
		int today = TimeCheckHelp.CheckRefreshTime(joinRecord / 100, ERefreshType.ERefreshType_Day);
		int addJoinCount = this.GetAddJoninCount();
		int leftCount = 0;
		// Repeats the base class count arithmetic without the zero floor, because only leftCount == 0
		// is tested here. A negative result counts as joinable.
		if (joinRecord / 100 != today)
		{
			if (buyRecord / 100 != today)
			{
				leftCount = vData.Rounds + addJoinCount;
			}
			else
			{
				leftCount = vData.Rounds + addJoinCount + buyRecord % 100;
			}
		}
		else if (buyRecord / 100 != today)
		{
			leftCount = vData.Rounds + addJoinCount - joinRecord % 100;
		}
		else
		{
			leftCount = vData.Rounds + addJoinCount + buyRecord % 100 - joinRecord % 100;
		}
		// Called before the zero check so that, with no entries left, hiding m_CDObj overrides any
		// countdown ClearCopySceneCD just showed.
		this.ClearCopySceneCD();
		if (leftCount == 0)
		{
			this.m_CDObj.SetActive(false);
			this.m_bCanJoin = false;
		}
		else
		{
			this.m_bCanJoin = true;
		}
		this.m_Btn1.SetActive(true);
		this.m_Btn2.SetActive(true);
		this.m_Btn3.SetActive(true);
		this.m_Btn1.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662065);
		this.m_Btn2.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662066);
		this.m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662067);
	}

	public void ClearCopySceneCD()
	{
		// Treats CurServerTime as milliseconds, at 10000 DateTime ticks each.
		DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
		int cdStamp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.CoolDownTimeMDID);
		int day = 0;
		// A stored value of 0 means there is no cooldown record, so the countdown object is
		// hidden.
		if (cdStamp != 0)
		{
			int year = dateTime.Year;
			// The record is packed as MMDDhhmmss with no year, so the current server year is used;
			// for example 1231235959 is December 31, 23:59:59.
			int month = cdStamp / 100000000;
			day = cdStamp % 100000000 / 1000000;
			int hour = cdStamp % 1000000 / 10000;
			int minute = cdStamp % 10000 / 100;
			int second = cdStamp % 100;
			DateTime t = new DateTime(year, month, day, hour, minute, second);
			// Duration makes the gap positive whichever time is later.
			TimeSpan timeSpan = dateTime.Subtract(t).Duration();
			// A gap of an hour or more ends the cooldown without reading minutes; otherwise the
			// gap in seconds is compared with CoolDownTime. With 5 min 30 s elapsed and
			// CoolDownTime 600, 600 - 330 = 270 seconds remain.
			if (timeSpan.Days > 0 || timeSpan.Hours > 0)
			{
				this.m_CDTime = 0;
				this.m_bIsCD = false;
			}
			else if (timeSpan.Minutes * 60 + timeSpan.Seconds < this.m_CopySceneData.CoolDownTime)
			{
				this.m_bIsCD = true;
				this.m_CDObj.SetActive(true);
				int cdSecondsLeft = this.m_CopySceneData.CoolDownTime - (timeSpan.Minutes * 60 + timeSpan.Seconds);
				this.m_CDTime = cdSecondsLeft;
				// Only the first call starts the timer; later calls only reset m_CDTime, which the
				// running timer reads on its next tick.
				if (!this.m_IsCD)
				{
					// Fires every second with no repeat limit until CoolDown removes it, so this
					// name must match the one passed to RemoveTimer.
					Timer timer = TimerManager.Inst.CreateTimer(0f, 1f, -1, false, new Timer.ProcessOnceCallBack(this.CoolDown), null, null, null);
					timer.timerName = "ExpCDTimer";
					base.AddTimer2Comp(timer);
					this.m_IsCD = true;
				}
			}
			else
			{
				this.m_CDTime = 0;
				this.m_bIsCD = false;
			}
		}
		else
		{
			this.m_bIsCD = false;
			this.m_CDObj.SetActive(false);
		}
	}

	public void CoolDown(object o)
	{
		// Formats m_CDTime after the dictionary prefix as zero-padded minutes and seconds; 65
		// becomes 01:05.
		int minutes = this.m_CDTime / 60;
		int seconds = this.m_CDTime % 60;
		this.m_CDLabel.text = StrDictionary.GetSimpleString(1662068) + ((minutes >= 10) ? minutes.ToString() : ("0" + minutes)) + ":" + ((seconds >= 10) ? seconds.ToString() : ("0" + seconds));
		// The label is written before this check, so 00:00 is shown once before the object hides
		// and the timer is removed by name.
		if (this.m_CDTime == 0)
		{
			this.m_bIsCD = false;
			this.m_CDObj.SetActive(false);
			base.RemoveTimer("ExpCDTimer");
			this.m_IsCD = false;
		}
		// The decrement comes last, so each tick shows the value before it is lowered.
		this.m_CDTime--;
	}

	private void UpdateAfterBuyCopySceneCount()
	{
		this.UpdateCopyScene();
	}

	/// <summary>
	/// Runs on RefreshCopySceneCount and returns early if InitEnterPanel has not loaded a row yet.
	/// </summary>
	public void UpdateCopyScene()
	{
		if (this.m_CopySceneData == null)
		{
			return;
		}
		int joinRecord = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.MDId);
		int buyRecord = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.BuyAttendTimesMDID);
		int today = TimeCheckHelp.CheckRefreshTime(joinRecord / 100, ERefreshType.ERefreshType_Day);
		int addJoinCount = this.GetAddJoninCount();
		int leftCount = 0;
		// Same four stamp cases as the base class, here with no floor, so the label shows the raw
		// difference.
		if (joinRecord / 100 != today)
		{
			if (buyRecord / 100 != today)
			{
				leftCount = this.m_Data.Rounds + addJoinCount;
				this.m_CountLimit.text = string.Concat(this.m_Data.Rounds + addJoinCount, "/", this.m_Data.Rounds + addJoinCount);
			}
			else
			{
				leftCount = this.m_Data.Rounds + addJoinCount + buyRecord % 100;
				this.m_CountLimit.text = string.Concat(this.m_Data.Rounds + addJoinCount + buyRecord % 100, "/", this.m_Data.Rounds + buyRecord % 100 + addJoinCount);
			}
		}
		else if (buyRecord / 100 != today)
		{
			leftCount = this.m_Data.Rounds + addJoinCount - joinRecord % 100;
			this.m_CountLimit.text = string.Concat(this.m_Data.Rounds + addJoinCount - joinRecord % 100, "/", this.m_Data.Rounds + addJoinCount);
		}
		else
		{
			leftCount = this.m_Data.Rounds + addJoinCount + buyRecord % 100 - joinRecord % 100;
			this.m_CountLimit.text = string.Concat(this.m_Data.Rounds + addJoinCount + buyRecord % 100 - joinRecord % 100, "/", this.m_Data.Rounds + buyRecord % 100 + addJoinCount);
		}
		if (leftCount == 0)
		{
			this.m_bCanJoin = false;
		}
		else
		{
			this.m_bCanJoin = true;
		}
		// Cooldown state is read again after every count refresh.
		this.ClearCopySceneCD();
	}

	public override void Btn1OnClick()
	{
		base.Btn1OnClick();
		// Checks the cooldown, then m_bCanJoin, then routes by team role. With no team the team
		// window opens with auto-match for TeamPlatformId, a leader gets the target panel, and a
		// member is asked to leave the team.
		if (GameManager.gameManager.IsCopySceneCD(this.m_CopySceneData.Id, true))
		{
			return;
		}
		if (!this.m_bCanJoin)
		{
			MessageTipManager.ShowTips(24022, new object[0]);
			return;
		}
		if (!Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
		{
			UIManager.ShowUI(125, new UIManager.OnOpenUIDelegate(TeamRootUILogic.AutoMatch), new object[]
			{
				this.m_CopySceneData.TeamPlatformId
			});
		}
		else if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
		{
			UIManager.ShowUI(125, new UIManager.OnOpenUIDelegate(MyTeamUILogic.ShowTargetPanel), new object[]
			{
				this.m_CopySceneData.TeamPlatformId
			});
		}
		else
		{
			MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24009}", new object[0]), null, new MessageBoxLogic.OnOKClick(this.LeaveTeam), null, NGUIText.Alignment.Left, -1, -1, null, null, null);
		}
		// Both windows close whenever the checks above pass, even when only a confirm box was
		// opened.
		UIManager.CloseUI(142, true, false, null, new object[0]);
		UIManager.CloseUI(314, true, false, null, new object[0]);
	}

	public override void Btn2OnClick()
	{
		base.Btn2OnClick();
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// After the cooldown check, a leader sends the entry request and closes both windows. A
		// member only gets a tip before the windows close, and a player with no team is offered
		// BuildTeam.
		if (GameManager.gameManager.IsCopySceneCD(this.m_CopySceneData.Id, true))
		{
			return;
		}
		if (this.m_CopySceneData != null)
		{
			if (!this.m_bCanJoin)
			{
				MessageTipManager.ShowTips(24022, new object[0]);
				return;
			}
			if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
			{
				if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
				{
					GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene cG_RequestGoToCopyScene = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
					cG_RequestGoToCopyScene.CopySceneId = this.m_CopySceneData.Id;
					NetworkSystem.Instance.SendMessage(cG_RequestGoToCopyScene);
					UIManager.CloseUI(142, true, false, null, new object[0]);
					UIManager.CloseUI(314, true, false, null, new object[0]);
				}
				else
				{
					MessageTipManager.ShowTips(1662069, new object[0]);
					UIManager.CloseUI(142, true, false, null, new object[0]);
					UIManager.CloseUI(314, true, false, null, new object[0]);
				}
			}
			else
			{
				MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24023}", new object[0]), null, new MessageBoxLogic.OnOKClick(this.BuildTeam), null, NGUIText.Alignment.Left, -1, -1, null, null, null);
			}
		}
	}

	public override void Btn3OnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		base.Btn3OnClick();
		// Checks run in this order: a missing scene row stops silently, then a level below MinLvl,
		// a scene that forbids copy scenes, and the same type and id test as JugleGotoCopyScene.
		Tab_SceneClass sceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
		if (sceneClass == null)
		{
			return;
		}
		if (this.m_CopySceneData.MinLvl > GameManager.gameManager.PlayerDataPool.AttrData.Level)
		{
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", new object[]
			{
				""
			}));
			return;
		}
		if (!sceneClass.CanEnterCopyScene)
		{
			MessageTipManager.ShowTips(8562, new object[]
			{
				StrDictionary.GetSimpleString(1662070)
			});
			return;
		}
		if (sceneClass.Type == 2 || sceneClass.SceneID == 0x65)
		{
			MessageTipManager.ShowTips(24021, new object[0]);
			return;
		}
		// With no entries left it opens the purchase window and, once it is open, fires
		// BuyCopyScene carrying this row.
		if (!this.m_bCanJoin)
		{
			MessageTipManager.ShowTips(24022, new object[0]);
			UIManager.ShowUI(228, delegate(bool bSync, object[] vParams)
			{
				CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.BuyCopyScene, this.m_CopySceneData);
			}, new object[0]);
		}
		else if (GameManager.gameManager.IsCopySceneCD(this.m_CopySceneData.Id, true))
		{
		}
		else
		{
			if (this.m_CopySceneData != null)
			{
				// A ticket shortage shows the item's name in a tip and stops; if the item has no
				// row, it stops silently.
				if (!this.m_bIsEnougth)
				{
					Tab_CommonItem costItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(this.m_CopySceneData.CostItemID);
					if (costItem != null)
					{
						MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{24014}", new object[]
						{
							costItem.Name
						}));
					}
					return;
				}
				if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
				{
					// In a team, a two-choice box gets the copy scene id as its param: OK calls
					// LeaveTeamAndGoCopyScene, cancel calls JumpTeamUI, and exiting calls OnExit.
					MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24033}", new object[0]), string.Empty, new MessageBoxLogic.OnOKClickParam(this.LeaveTeamAndGoCopyScene), new MessageBoxLogic.OnCancelClickParam(this.JumpTeamUI), this.m_CopySceneData.Id, null, NGUIText.Alignment.Center, -1, -1, StrDictionary.GetSimpleString(1662072), StrDictionary.GetSimpleString(1662073), new MessageBoxLogic.OnExitlClick(this.OnExit), null, null, -1);
				}
				else
				{
					// Players without a team close both windows before the entry request is sent.
					UIManager.CloseUI(142, true, false, null, new object[0]);
					UIManager.CloseUI(314, true, false, null, new object[0]);
					GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene cG_RequestGoToCopyScene = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
					cG_RequestGoToCopyScene.CopySceneId = this.m_CopySceneData.Id;
					NetworkSystem.Instance.SendMessage(cG_RequestGoToCopyScene);
				}
			}
		}
	}

	public override void BuyAddCountBtnOnClick()
	{
		base.BuyAddCountBtnOnClick();
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		Debug.Log("m_CopySceneData" + this.m_CopySceneData.MDId);
		// The purchase window receives this row through BuyCopyScene, fired from its open
		// callback.
		UIManager.ShowUI(228, delegate(bool bSync, object[] vParams)
		{
			CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.BuyCopyScene, this.m_CopySceneData);
		}, new object[0]);
	}

	public override void CDBtnOnClick()
	{
		base.CDBtnOnClick();
		// The 50 inserted into the text matches the gold amount DoClearCD checks when OK is
		// pressed.
		MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24008}", new object[]
		{
			50
		}), "", new MessageBoxLogic.OnOKClick(this.DoClearCD), null, NGUIText.Alignment.Center, -1, -1, null, null, null);
	}

	public override void Dispose()
	{
		// Unregisters the refresh events as if the panel were disabled, then drops the enable and
		// disable listeners that Awake added.
		this.HandleOnDisable(this.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ModelPanelOnEnable, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ModelPanelOnDisable, new MyEventHandler<string>(this.HandleOnDisable));
	}
}
