/*
 * Builds a two-list panel from config tables and mission data: a target list with unmet targets
 * before met ones, and a reward list that picks one row per group of reward IDs sharing ID / 1000.
 * Awake binds widgets by index, fills both lists and the score label, then subscribes to two
 * events; Dispose unsubscribes and nulls the widget fields, so refreshes that arrive later return
 * early. The static helpers repeat the same group walk and bit test, so the reward list and
 * IsCanReward agree on which row stands for each group.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.Mission;
using Games.Scene;
using Shark;
using UnityEngine;

public class EternalTreasureUILogic : ComponentBase
{
	private UIScrollView m_TargetList;
	private UIGrid m_TargetGrid;
	private GameObject m_TargetObj;
	private UIScrollView m_RewardList;
	private UIGrid m_RewardGrid;
	private GameObject m_RewardObj;
	public UILabel m_MoneyNum;

	public override void Awake()
	{
		// InitInspector must run first, because InitPanel and both refresh methods return without
		// drawing while their widget fields are still null.
		this.InitInspector();
		this.InitPanel();
		this.OnEnable();
	}

	public override void Dispose()
	{
		this.OnDisable();
		AttributeList component = base.rootObj.GetComponent<AttributeList>();
		this.m_TargetList = null;
		this.m_TargetGrid = null;
		this.m_TargetObj = null;
		this.m_RewardList = null;
		this.m_RewardGrid = null;
		this.m_RewardObj = null;
		this.m_MoneyNum = null;
	}

	private void InitInspector()
	{
		AttributeList component = base.rootTransform.GetComponent<AttributeList>();
		List<GameObject> lstGameObj = component.m_lstGameObj;
		this.m_TargetList = lstGameObj[0].GetComponent<UIScrollView>();
		this.m_TargetGrid = lstGameObj[1].GetComponent<UIGrid>();
		this.m_TargetObj = lstGameObj[2];
		this.m_RewardList = lstGameObj[3].GetComponent<UIScrollView>();
		this.m_RewardGrid = lstGameObj[4].GetComponent<UIGrid>();
		this.m_RewardObj = lstGameObj[5];
		List<UISprite> lstSprite = component.m_lstSprite;
		List<UILabel> lstLabel = component.m_lstLabel;
		this.m_MoneyNum = lstLabel[0];
		List<UIButton> lstUIButton = component.m_lstUIButton;
	}

	private void OnEnable()
	{
		// A score change rebuilds the whole panel, while the exchange event only redraws the
		// reward side.
		CEventManager.Instance.RegisterEvent(EEventType.EVENT_EVERNAL_EXCHANGE, new MyEventHandler(this.UpdateShopInfo));
		CEventManager.Instance.RegisterEvent(EEventType.UPDATE_EVERNAL_MONEY, new MyEventHandler(this.InitPanel));
	}

	private void OnDisable()
	{
		// Unregistering with a freshly built delegate matches the registered one, because C#
		// delegates compare equal when they wrap the same method on the same instance.
		CEventManager.Instance.UnRegisterEvent(EEventType.EVENT_EVERNAL_EXCHANGE, new MyEventHandler(this.UpdateShopInfo));
		CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_EVERNAL_MONEY, new MyEventHandler(this.InitPanel));
	}

	public void InitPanel()
	{
		// Once Dispose has nulled this field, an event that still arrives stops here without
		// touching the UI.
		if (this.m_MoneyNum == null)
		{
			return;
		}
		this.RefreshTargetList();
		this.InitRightPanel();
		this.m_MoneyNum.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ETERNAL_SCORE).ToString() + "枚";
	}

	public void InitRightPanel()
	{
		if (this.m_RewardGrid == null)
		{
			return;
		}
		NGUITools.DestroyChildren(this.m_RewardGrid.transform);
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ETERNAL_REWARD);
		List<Tab_EternalTreasureReward> rewardList = EternalTreasureUILogic.GetRewardList();
		// Each group's candidate starts at its first row and moves to every later row whose Level
		// is within the progress value, so the last qualifying row wins. Example: rows 1001 (Level
		// 0), 1002 (Level 5), 1003 (Level 10), 2001 (Level 0) with progress 7 give 1002 for group
		// 1, emitted when 2001 starts a new group, and 2001 for group 2, emitted after the loop.
		// Indexing [0] needs the table to have at least one row.
		int num = rewardList[0].ID;
		for (int i = 0; i < rewardList.Count; i++)
		{
			// A group is emitted only when the next group begins, so the last group needs the
			// separate step after the loop.
			if (rewardList[i].ID / 1000 != num / 1000)
			{
				Tab_EternalTreasureReward dataById = DataInstance<Tab_EternalTreasureReward>.Instance.GetDataById(num);
				if (dataById != null && EternalTreasureUILogic.GetTreasureRecord(dataById.ID / 1000))
				{
					GameObject rewardItem = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardObj, true);
					base.CheckAndAddComp<TreasureRewardLogic>(rewardItem, true, null).InitReward(dataById);
				}
				num = rewardList[i].ID;
			}
			if (missionDataById >= rewardList[i].Level)
			{
				num = rewardList[i].ID;
			}
		}
		Tab_EternalTreasureReward dataById2 = DataInstance<Tab_EternalTreasureReward>.Instance.GetDataById(num);
		if (dataById2 != null && EternalTreasureUILogic.GetTreasureRecord(dataById2.ID / 1000))
		{
			GameObject rewardItem2 = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardObj, true);
			base.CheckAndAddComp<TreasureRewardLogic>(rewardItem2, true, null).InitReward(dataById2);
		}
		// The second pass repeats the same walk but keeps groups whose bit is set, so groups with
		// a clear bit are listed first.
		num = rewardList[0].ID;
		for (int j = 0; j < rewardList.Count; j++)
		{
			if (rewardList[j].ID / 1000 != num / 1000)
			{
				Tab_EternalTreasureReward dataById3 = DataInstance<Tab_EternalTreasureReward>.Instance.GetDataById(num);
				if (dataById3 != null && !EternalTreasureUILogic.GetTreasureRecord(dataById3.ID / 1000))
				{
					GameObject rewardItem3 = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardObj, true);
					base.CheckAndAddComp<TreasureRewardLogic>(rewardItem3, true, null).InitReward(dataById3);
				}
				num = rewardList[j].ID;
			}
			if (missionDataById >= rewardList[j].Level)
			{
				num = rewardList[j].ID;
			}
		}
		Tab_EternalTreasureReward dataById4 = DataInstance<Tab_EternalTreasureReward>.Instance.GetDataById(num);
		if (dataById4 != null && !EternalTreasureUILogic.GetTreasureRecord(dataById4.ID / 1000))
		{
			GameObject rewardItem4 = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardObj, true);
			base.CheckAndAddComp<TreasureRewardLogic>(rewardItem4, true, null).InitReward(dataById4);
		}
		this.m_RewardGrid.Reposition();
		this.m_RewardList.ResetPosition();
	}

	public void UpdateShopInfo()
	{
		this.InitRightPanel();
	}

	/// <summary>
	/// Uses the same walk as InitRightPanel and returns true as soon as any group's chosen row
	/// passes isLingQu, checking the last group after the loop.
	/// </summary>
	public static bool IsCanReward()
	{
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ETERNAL_REWARD);
		List<Tab_EternalTreasureReward> rewardList = EternalTreasureUILogic.GetRewardList();
		int num = rewardList[0].ID;
		for (int i = 0; i < rewardList.Count; i++)
		{
			if (rewardList[i].ID / 1000 != num / 1000)
			{
				Tab_EternalTreasureReward dataById = DataInstance<Tab_EternalTreasureReward>.Instance.GetDataById(num);
				if (dataById != null && EternalTreasureUILogic.isLingQu(dataById))
				{
					return true;
				}
				num = rewardList[i].ID;
			}
			if (missionDataById >= rewardList[i].Level)
			{
				num = rewardList[i].ID;
			}
		}
		Tab_EternalTreasureReward dataById2 = DataInstance<Tab_EternalTreasureReward>.Instance.GetDataById(num);
		return dataById2 != null && EternalTreasureUILogic.isLingQu(dataById2);
	}

	public static bool isLingQu(Tab_EternalTreasureReward vInfo)
	{
		// Needs both a clear bit for the group and enough score: with a score of 40 and ScoreLimit
		// 50 the result is false.
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ETERNAL_SCORE);
		return EternalTreasureUILogic.GetTreasureRecord(vInfo.ID / 1000) && missionDataById >= vInfo.ScoreLimit;
	}

	public static bool GetTreasureRecord(int Index)
	{
		// True when bit Index of the value is 0: for a value of 4 (binary 100), Index 2 gives
		// false and Index 1 gives true. C# uses only the low five bits of an int shift count, so
		// Index 33 tests the same bit as Index 1.
		return ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ETERNAL_GET) >> Index & 1) == 0);
	}

	public void RefreshTargetList()
	{
		if (this.m_TargetGrid == null)
		{
			return;
		}
		NGUITools.DestroyChildren(this.m_TargetGrid.transform);
		List<Tab_EternalTreasure> targetList = this.GetTargetList();
		for (int i = 0; i < targetList.Count; i++)
		{
			// Targets still below their Parm are added in this loop and met ones in the next, so
			// unfinished entries come first.
			if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)targetList[i].MDID) < targetList[i].Parm)
			{
				GameObject targetItem = NGUITools.AddChild(this.m_TargetGrid.gameObject, this.m_TargetObj, true);
				base.CheckAndAddComp<TargetItemLogic>(targetItem, true, null).InitItem(targetList[i]);
			}
		}
		for (int j = 0; j < targetList.Count; j++)
		{
			if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)targetList[j].MDID) >= targetList[j].Parm)
			{
				GameObject targetItem2 = NGUITools.AddChild(this.m_TargetGrid.gameObject, this.m_TargetObj, true);
				base.CheckAndAddComp<TargetItemLogic>(targetItem2, true, null).InitItem(targetList[j]);
			}
		}
		this.m_TargetGrid.Reposition();
		this.m_TargetList.ResetPosition();
		// Transform position and clip offset are zeroed together so the visible area matches the
		// scroll origin.
		this.m_TargetList.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.m_TargetList.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
	}

	private List<Tab_EternalTreasure> GetTargetList()
	{
		List<Tab_EternalTreasure> list = new List<Tab_EternalTreasure>();
		Dictionary<int, Tab_EternalTreasure>.Enumerator enumerator = DataInstance<Tab_EternalTreasure>.Instance.GetData().GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<int, Tab_EternalTreasure> keyValuePair = enumerator.Current;
			Tab_EternalTreasure value = keyValuePair.Value;
			list.Add(value);
		}
		return list;
	}

	public static List<Tab_EternalTreasureReward> GetRewardList()
	{
		List<Tab_EternalTreasureReward> list = new List<Tab_EternalTreasureReward>();
		// Rows come out in the dictionary's enumeration order, and the group walks rely on that
		// order to find where one ID / 1000 group ends.
		Dictionary<int, Tab_EternalTreasureReward>.Enumerator enumerator = DataInstance<Tab_EternalTreasureReward>.Instance.GetData().GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<int, Tab_EternalTreasureReward> keyValuePair = enumerator.Current;
			Tab_EternalTreasureReward value = keyValuePair.Value;
			list.Add(value);
		}
		return list;
	}

	public void OnCloseBtn()
	{
		UIManager.CloseUI(142, true, false, null, new object[0]);
	}
}
