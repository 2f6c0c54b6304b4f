/*
 * Builds and refreshes the daily sign-in window. Awake wires the hidden m_SignItem and m_Tag
 * templates and every right-grid child. Init then clones one DailySignItem per row from
 * GetSignList, InitRight fills the cumulative reward tags, and UpdateGridPanel scrolls to the
 * current day. Init, InitRight and GetSignList all take the cycle from the month counter divided
 * by 30, capped at 2, stepping back one when the cycle was finished in the current period.
 * SetSignOK keeps nDays, nRetroactive and the grid in step on each task update while the window is
 * enabled.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

public class DailySignPanel : ComponentBase
{
	public UIScrollView m_DailyScrollView;
	public UIGrid m_DailyGrid;
	public GameObject m_SignItem;
	public UIGrid m_RightGrid;
	public GameObject m_Tag;
    public UILabel m_DaysLabel;

	/// <summary>
	/// Retroactive signings still allowed, as shown in m_DaysLabel; kept at 0 or above.
	/// </summary>
	int nRetroactive;
	/// <summary>
	/// Days signed this cycle. It is also the index of the next unsigned cell for UpdateGridPanel,
	/// and the day part of the cumulative reward id in SetSignOK.
	/// </summary>
	int nDays;

	public GameObject m_Effect;

    /// <summary>
    /// Scroll target last set by UpdateGridPanel; it is equal and opposite to the clip offset below
    /// in y.
    /// </summary>
    Vector2 m_targetPos;
    Vector2 m_tartgetOffset;
	int     m_offsetY;

	/// <summary>
	/// Templates are wired and hidden before Init clones m_SignItem, and each clone is reactivated
	/// on its own. HandleOnEnable is called directly so the task and sign-in listeners are
	/// registered at once. The enable and disable events then add and drop those listeners as the
	/// window is shown and hidden.
	/// </summary>
	public override void Awake()
	{
		m_Tag.gameObject.SetActive(false);
		DailySignTag tag = CheckAndAddComp<DailySignTag>(m_Tag);
		tag.m_DayLabel = m_Tag.transform.Find("Label1").GetComponent<UILabel>();
		tag.m_ItemLabel = m_Tag.transform.Find("Label2").GetComponent<UILabel>();
		tag.m_Opened = m_Tag.transform.Find("OK").gameObject;
		tag.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(m_Tag.transform.Find("ItemCtrl").gameObject, true);
		tag.m_Effect = m_Effect;
		tag.ProcessInit();

		for (int i = 0; i < m_RightGrid.transform.childCount; i++)
		{
			DailySignTag tag1 = CheckAndAddComp<DailySignTag>(m_RightGrid.transform.GetChild(i).gameObject);
            tag1.m_DayLabel = m_RightGrid.transform.GetChild(i).gameObject.transform.Find("Label1").GetComponent<UILabel>();
			tag1.m_ItemLabel = m_RightGrid.transform.GetChild(i).gameObject.transform.Find("Label2").GetComponent<UILabel>();
			tag1.m_Opened = m_RightGrid.transform.GetChild(i).gameObject.transform.Find("OK").gameObject;
			tag1.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(m_RightGrid.transform.GetChild(i).gameObject.transform.Find("ItemCtrl").gameObject, true);
			tag1.m_Effect = m_Effect;
			tag1.ProcessInit();
		}

		m_SignItem.gameObject.SetActive(false);
		DailySignItem component = CheckAndAddComp<DailySignItem>(m_SignItem);
		component.m_DayLabel = m_SignItem.transform.Find("Label").GetComponent<UILabel>();
		component.m_VipLabel = m_SignItem.transform.Find("VipLabel").GetComponent<UILabel>();
		component.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(m_SignItem.transform.Find("ItemCtrl").gameObject, true);
		component.m_OK = m_SignItem.transform.Find("OK").gameObject;
		component.m_Retroactive = m_SignItem.transform.Find("BuQian").gameObject;
		component.m_Effect = m_SignItem.transform.Find("OK/Effect").gameObject;
		component.m_Sign = m_SignItem.transform.Find("Sign").gameObject;
		component.m_Effect1 = m_Effect;
		component.ProcessInit();

		Init();
		InitRight();
		UpdateGridPanel();
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.eGameEvent_OnEnableObject, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.eGameEvent_OnDisableObject, HandleOnDisable);
	}

    /// <summary>
    /// Events carry an object name, and only this window's own name is handled. This registers the
    /// grid and tag listeners, then repositions and rescrolls the grid.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.eGameEvent_Task_Update, SetSignOK);
        CEventManager.Instance.RegisterEvent<int>(EEventType.eGameEvent_SignInReward, SetTagOK);
        m_DailyGrid.Reposition();
        UpdateGridPanel();
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.eGameEvent_Task_Update, SetSignOK);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.eGameEvent_SignInReward, SetTagOK);
    }

	/// <summary>
	/// Selects the cycle's cumulative rewards by key / 100. A counter of 60 finished in this period
	/// gives 60 / 30 - 1 = 1 (keys 100 to 199), and a counter of 45 also gives 1. A counter of 0
	/// with a current stamp gives -1, which is clamped to 0. Matching rows go to consecutive
	/// right-grid children in dictionary enumeration order, so a child must exist for each one.
	/// </summary>
	public void InitRight()
	{
		int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG);
		int nTempTime = TimeCheckHelp.CheckRefreshTime(nTime / 100, ERefreshType.ERT_Day);
		if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) % 30) == 0 &&
			nTime / 100 == nTempTime)
		{
            int nDay = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) / 30;
            nDay--;

            if (nDay > 2)
                nDay = 2;
            if (nDay < 0)
                nDay = 0;

            int nTagIndex = 0;
            foreach (KeyValuePair<int, Tab_SignTotalReward> item in Shark.DataInstance<Shark.Tab_SignTotalReward>.Instance.GetData())
            {
                if (nDay == item.Key / 100)
                {
                    DailySignTag tag = CheckAndAddComp<DailySignTag>(m_RightGrid.GetChild(nTagIndex).gameObject);
                    tag.ProcessInit();
                    tag.Init(item.Value);
                    nTagIndex++;

                    continue;
                }
            }
            m_RightGrid.Reposition();
		}
        else
        {
            int nDay = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) / 30;
            if (nDay > 2)
                nDay = 2;

            int nTagIndex = 0;
            foreach (KeyValuePair<int, Tab_SignTotalReward> item in Shark.DataInstance<Shark.Tab_SignTotalReward>.Instance.GetData())
            {
                if (nDay == item.Key / 100)
                {
                    DailySignTag tag = CheckAndAddComp<DailySignTag>(m_RightGrid.GetChild(nTagIndex).gameObject);
                    tag.ProcessInit();
                    tag.Init(item.Value);
                    nTagIndex++;

                    continue;
                }
            }
            m_RightGrid.Reposition();
        }
	}

	/// <summary>
	/// Marks the right-grid tag for nIndex as opened after the server grants a cumulative reward.
	/// </summary>
	public void SetTagOK(int nIndex)
	{
		// nIndex is one-based: 1 opens child 0, so it must be between 1 and the number of
		// right-grid children.
		DailySignTag tag0 = CheckAndAddComp<DailySignTag>(m_RightGrid.GetChild(nIndex - 1).gameObject);

		DailySignTag tag = tag0;
		tag.ProcessInit();
		tag.SetOpen();
	}

	/// <summary>
	/// Rebuilds the whole day grid and the summary label from mission data each time it is called.
	/// </summary>
	public void Init()
	{
		int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG);
		int nTempTime = TimeCheckHelp.CheckRefreshTime(nTime / 100, ERefreshType.ERT_Day);
		if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) % 30) == 0 &&
			nTime / 100 == nTempTime)
		{
			// A cycle finished in this period shows 30 days and no retroactive signings. nDays is
			// then reset to 0 so UpdateGridPanel targets the first row, and the early return skips
			// the final Reposition.
			nDays = 30;
			nRetroactive = 0;
			m_DaysLabel.text = StrDictionary.GetClientDictionaryString("#{8711}", nDays.ToString(), nRetroactive.ToString());
			NGUITools.DestroyChildren(m_DailyGrid.transform);
            List<Tab_SignInReward> vRewardList = GetSignList();

			for (int i = 0; i < vRewardList.Count; i++)
			{
				GameObject go = NGUITools.AddChild(m_DailyGrid.gameObject, m_SignItem, true);
				go.SetActive(true);
				DailySignItem component = CheckAndAddComp<DailySignItem>(go, true);
				component.m_DayLabel = go.transform.Find("Label").GetComponent<UILabel>();
				component.m_VipLabel = go.transform.Find("VipLabel").GetComponent<UILabel>();
				component.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(go.transform.Find("ItemCtrl").gameObject, true);
				component.m_OK = go.transform.Find("OK").gameObject;
				component.m_Retroactive = go.transform.Find("BuQian").gameObject;
				component.m_Effect = go.transform.Find("OK/Effect").gameObject;
				component.m_Sign = go.transform.Find("Sign").gameObject;
				component.m_Effect1 = m_Effect;
				component.Init(i, vRewardList[i]);
				component.ProcessInit();
			}

			nDays = 0;
			return;
		}
		else
		{
			// Retroactive signings are the days left in the 30-day cycle, capped at 3 minus
			// COUNT's last two digits and floored at 0. For example, 12 days signed and a count of
			// 1 give min(18, 2) = 2, while a count of 3 or more gives 0.
			nDays = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG) % 100;
			nRetroactive = 30 - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG) % 100;
			if (nRetroactive > 3 - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT) % 100)
				nRetroactive = 3 - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT) % 100;
			if (nRetroactive < 0)
				nRetroactive = 0;
			m_DaysLabel.text = StrDictionary.GetClientDictionaryString("#{8711}", nDays.ToString(), nRetroactive.ToString());
			NGUITools.DestroyChildren(m_DailyGrid.transform);
            List<Tab_SignInReward> vRewardList = GetSignList();
            // Each clone gets its widgets wired before Init, which dereferences them, and its
            // zero-based index is passed as the day.
            for (int j = 0; j < vRewardList.Count; j++)
			{
				GameObject go1 = NGUITools.AddChild(m_DailyGrid.gameObject, m_SignItem, true);
				go1.SetActive(true);
				DailySignItem component1 = CheckAndAddComp<DailySignItem>(go1);
				component1.m_DayLabel = go1.transform.Find("Label").GetComponent<UILabel>();
				component1.m_VipLabel = go1.transform.Find("VipLabel").GetComponent<UILabel>();
				component1.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(go1.transform.Find("ItemCtrl").gameObject, true);
				component1.m_OK = go1.transform.Find("OK").gameObject;
				component1.m_Retroactive = go1.transform.Find("BuQian").gameObject;
				component1.m_Effect = go1.transform.Find("OK/Effect").gameObject;
				component1.m_Sign = go1.transform.Find("Sign").gameObject;
				component1.m_Effect1 = m_Effect;
                component1.Init(j, vRewardList[j]);
				component1.ProcessInit();
			}
		}

		m_DailyGrid.Reposition();
	}

	/// <summary>
	/// Treats the grid as rows of five cells 103 units tall and scrolls so the row holding cell
	/// nDays ends at the bottom of the view. For example, nDays 12 is in row 3, whose bottom is
	/// 309; with a view height of 250 and no clip offset, 250 &lt; 309, so the clip offset becomes
	/// -59 in y and the view moves to +59. Nothing changes when that row is already visible.
	/// </summary>
	public void UpdateGridPanel()
	{
        // GetChild(nDays) returns null when there is no child at that index.
        if (m_DailyGrid.GetChild(nDays) != null && m_DailyScrollView.GetComponent<UIPanel>() != null && m_DailyScrollView.GetComponent<UIPanel>().GetViewSize().y - m_DailyScrollView.GetComponent<UIPanel>().clipOffset.y < (nDays / 5 + 1) * 103)
		{
			m_tartgetOffset = new Vector2(0, -((nDays / 5 + 1) * 103 - m_DailyScrollView.GetComponent<UIPanel>().GetViewSize().y));
			m_targetPos = new Vector2(0, (nDays / 5 + 1) * 103 - m_DailyScrollView.GetComponent<UIPanel>().GetViewSize().y);
            m_DailyScrollView.GetComponent<UIPanel>().clipOffset = m_tartgetOffset;
            m_DailyScrollView.transform.localPosition = m_targetPos;
		}
	}

    /// <summary>
    /// Returns the current cycle's rows, matched by ID / 100 with the same cycle rule as InitRight.
    /// Their count and dictionary enumeration order decide how many cells Init creates and in what
    /// order.
    /// </summary>
    public List<Tab_SignInReward> GetSignList()
    {
        List<Tab_SignInReward> vList = new List<Tab_SignInReward>();
        Dictionary<int, Tab_SignInReward>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_SignInReward>.Instance.GetData().GetEnumerator();
        int nMonth = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) / 30;
        int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG);
        int nTempTime = TimeCheckHelp.CheckRefreshTime(nTime / 100, ERefreshType.ERT_Day);

        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) % 30) == 0 &&
            nTime / 100 == nTempTime)
        {
            nMonth--;
            if (nMonth > 2)
                nMonth = 2;
            if (nMonth < 0)
                nMonth = 0;

            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value.ID / 100 == nMonth)
                {
                    vList.Add(enumerator.Current.Value);
                }
            }

            return vList;
        }
        else
        {
            if (nMonth > 2)
                nMonth = 2;

            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value.ID / 100 == nMonth)
                {
                    vList.Add(enumerator.Current.Value);
                }
            }

            return vList;
        }
    }

	/// <summary>
	/// Advances at most one cell per task update: the first cell from the top whose OK or
	/// retroactive marker is active. If no marker is active, nothing changes.
	/// </summary>
	private void SetSignOK()
	{
		for (int i = 0; i < m_DailyGrid.transform.childCount; i++)
		{
			DailySignItem item0 = CheckAndAddComp<DailySignItem>(m_DailyGrid.GetChild(i).gameObject, true);
			if (item0.m_OK.activeSelf)
			{
				item0.m_OK.SetActive(false);
				item0.m_Effect.SetActive(false);
				item0.m_Sign.SetActive(true);
				if (i + 1 < m_DailyGrid.transform.childCount &&
					GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT) % 100 < 3)
				{
					DailySignItem item = CheckAndAddComp<DailySignItem>(m_DailyGrid.GetChild(i + 1).gameObject, true);
					item.m_Retroactive.SetActive(true);
				}
				// If the stored stamp is outdated, FLAG is written locally as the current stamp
				// times 100 plus the old day count plus 1, so later checks see this period as
				// signed. For example, 5 days become newStamp * 100 + 6.
				int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG);
				int nTempTime = TimeCheckHelp.CheckRefreshTime(nTime / 100, ERefreshType.ERT_Day);
				if (nTime / 100 != nTempTime)
				{
					GameManager.gameManager.MissionManager.Missions.SetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG, nTempTime * 100 + nTime % 100 + 1);
				}
				// The cumulative reward id is nDays plus the cycle (capped at 2) times 100, so 7
				// days in cycle 1 give 107. If that row exists and its Index bit in FLAG_MONTH is
				// clear, a Type 12 request with that id is sent.
				nDays++;
                Tab_SignTotalReward vTab = Shark.DataInstance<Shark.Tab_SignTotalReward>.Instance.GetDataById(nDays + Mathf.Min(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) / 30, 2) * 100);
                if (vTab != null && !BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG_MONTH), vTab.Index))
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType vNetData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
                    vNetData.Type = 12;
                    vNetData.nParam1 = nDays + Mathf.Min(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) / 30, 2) * 100;
                    NetworkSystem.Instance.SendMessage(vNetData);
                }
				if (nRetroactive < 0)
					nRetroactive = 0;
				m_DaysLabel.text = StrDictionary.GetClientDictionaryString("#{8711}", nDays.ToString(), nRetroactive.ToString());
				return;
			}
			// Retroactive signing moves the retroactive marker to the next cell under the same
			// limit of 3. One fewer retroactive signing then remains, floored at 0.
			DailySignItem item1 = CheckAndAddComp<DailySignItem>(m_DailyGrid.GetChild(i).gameObject, true);
			if (item1.m_Retroactive.activeSelf)
			{
				if (i + 1 < m_DailyGrid.transform.childCount &&
					GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT) % 100 < 3)
				{
					DailySignItem item = CheckAndAddComp<DailySignItem>(m_DailyGrid.GetChild(i + 1).gameObject, true);
					item.m_Retroactive.SetActive(true);
				}
				DailySignItem item2 = CheckAndAddComp<DailySignItem>(m_DailyGrid.GetChild(i).gameObject, true);
				item2.m_Retroactive.SetActive(false);
				DailySignItem item3 = CheckAndAddComp<DailySignItem>(m_DailyGrid.GetChild(i).gameObject, true);
				item3.m_Sign.SetActive(true);
				nDays++;
				nRetroactive--;
				if (nRetroactive <= 0)
					nRetroactive = 0;
                Tab_SignTotalReward vTab = Shark.DataInstance<Shark.Tab_SignTotalReward>.Instance.GetDataById(nDays + Mathf.Min(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) / 30, 2) * 100);
                if (vTab != null && !BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG_MONTH), vTab.Index))
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType vNetData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
                    vNetData.Type = 12;
                    vNetData.nParam1 = nDays + Mathf.Min(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) / 30, 2) * 100;
                    NetworkSystem.Instance.SendMessage(vNetData);
                }
				if (nRetroactive < 0)
					nRetroactive = 0;
				m_DaysLabel.text = StrDictionary.GetClientDictionaryString("#{8711}", nDays.ToString(), nRetroactive.ToString());
				return;
			}
		}
	}

	public void OnClickClose()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
		UIManager.CloseUI(285);
	}

    /// <summary>
    /// Drops the task and sign-in listeners through HandleOnDisable with this object's own name,
    /// then the enable and disable listeners registered in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.eGameEvent_OnEnableObject, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.eGameEvent_OnDisableObject, HandleOnDisable);
    }
}
