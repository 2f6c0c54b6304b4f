/*
 * Fills an activity entry panel from an activity row and its copy-scene limit row. It toggles the
 * ticket and buy-more controls, computes the remaining-entries label from packed mission-data
 * records, colors the join requirement against the player, and rebuilds the reward grid.
 * Subclasses assign the protected widget fields before calling InitEnterPanel, and they override
 * the empty click handlers. The other helpers check the current scene, send team and
 * clear-cooldown requests and switch UI windows. Most of them read m_CopySceneData, so
 * InitEnterPanel must have run first.
 */
using System;
using System.Text.RegularExpressions;
using Games.Item;
using Shark;
using UnityEngine;

public class EnterModelPanelLogic : ComponentBase
{
	protected UILabel m_CopySceneName;

	protected UILabel m_TimeLimit;

	protected UILabel m_CountLimit;

	protected GameObject m_BuyAddBtn;

	protected UILabel m_TypeLimit;

	protected UILabel m_LevelLimit;

	protected UILabel m_CopySceneDesc;

	protected UIItemCtrl m_MenPiaoCtrl;

	protected UILabel m_MenPiaoCost;

	protected GameObject m_CDObj;

	protected UILabel m_CDLabel;

	protected UIScrollView m_CopySceneScrollView;

	protected UIGrid m_CopySceneGrid;

	protected GameObject m_CopySceneGiftItemObj;

	protected UIScrollView m_LimitScrollView;

	protected UIGrid m_LimitGift;

	protected GameObject m_MopUpLimitItemObj;

	protected GameObject m_Btn1;

	protected GameObject m_Btn2;

	protected GameObject m_Btn3;

	protected Tab_ActivityBase m_Data;

	protected Tab_CopySceneLimit m_CopySceneData;

	public virtual void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
	{
		this.m_Data = vData;
		// m_CopySceneData must be set here, before GetAddJoninCount and the count arithmetic below
		// run, because both read it.
		this.m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(vData.CopySceneID);
		if (bIsNeedMenPiao)
		{
			this.m_MenPiaoCtrl.rootObj.SetActive(true);
		}
		else
		{
			this.m_MenPiaoCtrl.rootObj.SetActive(false);
		}
		if (bIsCanBuyCount)
		{
			this.m_BuyAddBtn.SetActive(true);
		}
		else
		{
			this.m_BuyAddBtn.SetActive(false);
		}
		this.m_TimeLimit.text = this.m_Data.TimeDesc;
		// Each mission-data value packs a day stamp and a count as stamp * 100 + count, so value /
		// 100 is the stamp and value % 100 is the count; for example 1234505 is stamp 12345 with
		// count 5.
		int usedMissionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.MDId);
		int boughtMissionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.BuyAttendTimesMDID);
		// Both records are compared with the stamp derived from the used record; a record whose
		// stamp differs is treated as not from today, and its count is ignored.
		int todayStamp = TimeCheckHelp.CheckRefreshTime(usedMissionData / 100, ERefreshType.ERefreshType_Day);
		int addJoinCount = this.GetAddJoninCount();
		// When nothing was used today, the full allowance is shown as both numerator and
		// denominator, including any entries bought today.
		if (usedMissionData / 100 != todayStamp)
		{
			if (boughtMissionData / 100 != todayStamp)
			{
				this.m_CountLimit.text = string.Concat(vData.Rounds + addJoinCount, "/", vData.Rounds + addJoinCount);
			}
			else
			{
				this.m_CountLimit.text = string.Concat(vData.Rounds + addJoinCount + boughtMissionData % 100, "/", vData.Rounds + boughtMissionData % 100 + addJoinCount);
			}
		}
		else if (boughtMissionData / 100 != todayStamp)
		{
			int remaining = vData.Rounds + addJoinCount - usedMissionData % 100;
			// Floored so the label never shows a negative remainder when usage exceeds the
			// allowance.
			if (remaining < 0)
			{
				remaining = 0;
			}
			this.m_CountLimit.text = string.Concat(remaining, "/", vData.Rounds + addJoinCount);
		}
		else
		{
			// Worked case: Rounds 3, item bonus 1, bought count 1 and used count 2, all stamped
			// today, gives 3 + 1 + 1 - 2 = 3 remaining, shown as "3/5".
			int remaining = vData.Rounds + addJoinCount + boughtMissionData % 100 - usedMissionData % 100;
			if (remaining < 0)
			{
				remaining = 0;
			}
			this.m_CountLimit.text = string.Concat(remaining, "/", vData.Rounds + boughtMissionData % 100 + addJoinCount);
		}
		this.m_CopySceneName.text = this.m_CopySceneData.Name;
		this.m_TypeLimit.text = this.m_Data.ActivityTxtType;
		int joinLimitType = vData.JoinLimitType;
		// Type 0 compares the player's level and type 2 compares ChangeJobId % 10 against
		// JoinLimit; any other type leaves the level label untouched. The label gets one color
		// when the player is below the limit and another otherwise.
		if (joinLimitType != 0)
		{
			if (joinLimitType == 2)
			{
				if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < vData.JoinLimit)
				{
					this.m_LevelLimit.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
				}
				else
				{
					this.m_LevelLimit.color = ixlavo.hotfix.Utils.GetColorByString("2983FF");
				}
				this.m_LevelLimit.text = string.Concat(vData.JoinLimit, StrDictionary.GetClientDictionaryString("#{1671004}"));
			}
		}
		else
		{
			if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.JoinLimit)
			{
				this.m_LevelLimit.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
			}
			else
			{
				this.m_LevelLimit.color = ixlavo.hotfix.Utils.GetColorByString("2983FF");
			}
			this.m_LevelLimit.text = string.Concat(vData.JoinLimit, StrDictionary.GetClientDictionaryString("#{1671003}"));
		}
		// Strips every bracketed segment without nested brackets, such as inline markup tags, from
		// the localized intro; "a[b]c" becomes "ac".
		Regex regex = new Regex("\\[[^\\[\\]]+\\]", RegexOptions.IgnoreCase);
		string intro = StrDictionary.GetClientDictionaryString(string.Concat(new object[]
		{
			"#{",
			this.m_Data.IntroduceId,
			"}"
		}));
		this.m_CopySceneDesc.text = regex.Replace(intro, string.Empty);
		// Old reward icons are destroyed first so repeated calls do not stack them; reward ids of
		// -1 are skipped as empty slots.
		NGUITools.DestroyChildren(this.m_CopySceneGrid.transform);
		for (int i = 0; i < vData.RewardIDList.Count; i++)
		{
			if (vData.RewardIDList[i] != -1)
			{
				GameObject go = NGUITools.AddChild(this.m_CopySceneGrid.gameObject, this.m_CopySceneGiftItemObj, true);
				UIItemCtrl uIItemCtrl = base.CheckAndAddComp<UIItemCtrl>(go, true, null);
				CItem item = new CItem();
				item.ItemId = vData.RewardIDList[i];
				uIItemCtrl.ChangeItem(item);
				uIItemCtrl.m_ShowGetPath = false;
			}
		}
		// The grid is laid out before the scroll view is reset, so the reset uses the new content
		// bounds.
		this.m_CopySceneGrid.Reposition();
		this.m_CopySceneScrollView.ResetPosition();
	}

	/// <summary>
	/// The click handlers are empty hooks that subclasses override and wire to their buttons.
	/// </summary>
	public virtual void Btn1OnClick()
	{
	}

	public virtual void Btn4OnClick()
	{
	}

	public virtual void Btn2OnClick()
	{
	}

	public virtual void Btn3OnClick()
	{
	}

	public virtual void BuyAddCountBtnOnClick()
	{
	}

	public virtual void CDBtnOnClick()
	{
	}

	/// <summary>
	/// Returns false with no tip if the running scene has no SceneClass row. Otherwise it shows a
	/// tip and returns false when the scene forbids copy scenes or matches the type or id tested
	/// below.
	/// </summary>
	public bool JugleGotoCopyScene()
	{
		Tab_SceneClass dataById = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
		if (dataById == null)
		{
			return false;
		}
		if (!dataById.CanEnterCopyScene)
		{
			MessageTipManager.ShowTips(8562, new object[]
			{
				StrDictionary.GetClientDictionaryString("#{1671005}")
			});
			return false;
		}
		if (dataById.Type == 2 || dataById.SceneID == 0x65)
		{
			MessageTipManager.ShowTips(24021, new object[0]);
			return false;
		}
		return true;
	}

	public void ShowTeamInfo()
	{
		UIManager.ShowUI(125, null, new object[0]);
		UIManager.CloseUI(314, true, false, null, new object[0]);
	}

	public void LeaveTeam()
	{
		GameManager.gameManager.TeamManager.RequestQuitTeam(Singleton<ObjManager>.Instance.MainPlayer.GUID);
	}

	public void BuildTeam()
	{
		GameManager.gameManager.TeamManager.RequestBuildTeam(this.m_CopySceneData.TeamPlatformId);
	}

	/// <summary>
	/// Only checks locally that 50 gold could be spent before asking the server to clear this copy
	/// scene's cooldown; nothing is deducted here.
	/// </summary>
	public void DoClearCD()
	{
		if (GameManager.gameManager.PlayerDataPool.Money.CanDelMoney(MONEYTYPE.GOLD, 50L))
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClearCopySceneCD_Ask cG_ClearCopySceneCD_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClearCopySceneCD_Ask();
			cG_ClearCopySceneCD_Ask.CopySceneId = this.m_CopySceneData.Id;
			NetworkSystem.Instance.SendMessage(cG_ClearCopySceneCD_Ask);
		}
		else
		{
			MessageTipManager.ShowTips(3103, new object[0]);
		}
	}

	/// <summary>
	/// Sets the team manager's auto-match target and limits before opening the team window.
	/// ShowTeamPannelByType is fired from the open callback, so it runs once the window is opened.
	/// param is ignored.
	/// </summary>
	public void JumpTeamUI(object param)
	{
		GameManager.gameManager.TeamManager.AutoMatchTargetId = this.m_CopySceneData.TeamPlatformId;
		GameManager.gameManager.TeamManager.MinLimit = 70;
		GameManager.gameManager.TeamManager.MaxLimit = 600;
		UIManager.ShowUI(125, delegate(bool bSync, object[] vParams)
		{
			CEventManager.Instance.FireEvent(EEventType.ShowTeamPannelByType);
		}, new object[0]);
		UIManager.CloseUI(314, true, false, null, new object[0]);
	}

	public void OnExit()
	{
	}

	/// <summary>
	/// param goes to RequestQuitTeam unchanged; the caller decides its value.
	/// </summary>
	public void LeaveTeamAndGoCopyScene(object param)
	{
		GameManager.gameManager.TeamManager.RequestQuitTeam(param);
		UIManager.CloseUI(142, true, false, null, new object[0]);
		UIManager.CloseUI(314, true, false, null, new object[0]);
	}

	/// <summary>
	/// Returns today's count of extra entries granted by items, using the same stamp * 100 + count
	/// record. A record id of -1 means no such record, and a stale stamp yields 0.
	/// </summary>
	public int GetAddJoninCount()
	{
		if (this.m_CopySceneData.UseItemAddCountID == -1)
		{
			return 0;
		}
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.m_CopySceneData.UseItemAddCountID);
		int todayStamp = TimeCheckHelp.CheckRefreshTime(missionDataById / 100, ERefreshType.ERefreshType_Day);
		int result = 0;
		if (missionDataById / 100 != todayStamp)
		{
			result = 0;
		}
		else
		{
			result = missionDataById % 100;
		}
		return result;
	}
}
