/*
 * Builds a scrollable list of ladder honor rewards from the Tab_LadderHonor table and the player's
 * ladder data. Awake binds the widgets and then calls Start, which fills the grid once with one
 * item per table entry. Later UPDATE_LADDER_HONOR_GIFT events re-sort the entries and reinitialize
 * those same items in place. Each refresh splits the entries into three lists: claimable, not yet
 * reached and already claimed. The grid keeps the same child order as those lists. The global
 * ON_ENABLE and ON_DISABLE events are filtered by object name, so the gift-update listener is
 * attached only while this panel is shown.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class HonorGiftUILogic : ComponentBase
{
	private UIScrollView m_HonorScrollView;
	private UIGrid m_HonorGrid;
	private GameObject m_HonoGiftItemObj;
	private UILabel m_HonorPoint;
	private UILabel m_TimitLimit;
	/// <summary>
	/// Three buckets rebuilt on every refresh; joined in Get, NoOp, Done order, they match the
	/// grid's child order one to one.
	/// </summary>
	private List<Tab_LadderHonor> m_GetList;
	private List<Tab_LadderHonor> m_NoOpList;
	private List<Tab_LadderHonor> m_DoneList;

	private GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData LadderData => GameManager.gameManager.PlayerDataPool.LadderData;

	private void InitInspector()
	{
		m_GetList = new List<Tab_LadderHonor>();
		m_NoOpList = new List<Tab_LadderHonor>();
		m_DoneList = new List<Tab_LadderHonor>();
		// Widgets are taken by position from the root's AttributeList, so the prefab's list order
		// must match indexes 0 to 4.
		List<GameObject> lstGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
		m_HonorScrollView = lstGameObj[0].GetComponent<UIScrollView>();
		Debug.Log(((m_HonorScrollView == null) ? "m_HonorScrollView is null" : ((Object)m_HonorScrollView).name));
		m_HonorGrid = lstGameObj[1].GetComponent<UIGrid>();
		Debug.Log((lstGameObj[1].GetComponent<UIGrid>() == null) ? "list[1] = null" : ((Object)lstGameObj[1].GetComponent<UIGrid>()).name);
		Debug.Log((m_HonorGrid != null) ? ((Object)m_HonorGrid).name : "m_HonorGrid is null");
		m_HonoGiftItemObj = lstGameObj[2];
		m_HonorPoint = lstGameObj[3].GetComponent<UILabel>();
		m_TimitLimit = lstGameObj[4].GetComponent<UILabel>();
		Debug.Log("Init end");
	}

	public override void Awake()
	{
		Debug.Log("awake begin");
		// Fields must be bound before OnEnable and Start touch the grid and labels, so this runs
		// first.
		InitInspector();
		OnEnable(((Object)rootObj).name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ON_ENABLE, OnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ON_DISABLE, OnDisable);
		Start();
	}

	private void Start()
	{
		UpdateHonorList();
		InitTimeLimit();
	}

	private void OnEnable(string str)
	{
		if (IsEqualObjName(str))
		{
			UpdatePosition();
			InitHonorPoint();
			// Registered here and removed in OnDisable, so honor-gift updates refresh the list
			// only while this panel is enabled.
			CEventManager.Instance.RegisterEvent(EEventType.UPDATE_LADDER_HONOR_GIFT, UpdateLadderHonorPanel);
		}
	}

	private void OnDisable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_LADDER_HONOR_GIFT, UpdateLadderHonorPanel);
		}
	}

	public override void Dispose()
	{
		OnDisable(((Object)rootObj).name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_ENABLE, OnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_DISABLE, OnDisable);
	}

	public void UpdateHonorList()
	{
		m_GetList.Clear();
		m_NoOpList.Clear();
		m_DoneList.Clear();
		foreach (KeyValuePair<int, Tab_LadderHonor> pair in DataInstance<Tab_LadderHonor>.Instance.GetData())
		{
			CheckLadderHonorState(pair.Value);
		}
		// Items are created claimable first, then unreached, then claimed, which is the order
		// UpdateLadderHonorPanel relies on when it reuses children by index.
		for (int i = 0; i < m_GetList.Count; i++)
		{
			GameObject itemObj = NGUITools.AddChild(((Component)m_HonorGrid).gameObject, m_HonoGiftItemObj);
			this.CheckAndAddComp<HonorGiftItem>(itemObj).InitItem(m_GetList[i]);
		}
		for (int j = 0; j < m_NoOpList.Count; j++)
		{
			GameObject itemObj = NGUITools.AddChild(((Component)m_HonorGrid).gameObject, m_HonoGiftItemObj);
			this.CheckAndAddComp<HonorGiftItem>(itemObj).InitItem(m_NoOpList[j]);
		}
		for (int k = 0; k < m_DoneList.Count; k++)
		{
			GameObject itemObj = NGUITools.AddChild(((Component)m_HonorGrid).gameObject, m_HonoGiftItemObj);
			this.CheckAndAddComp<HonorGiftItem>(itemObj).InitItem(m_DoneList[k]);
		}
		m_HonorGrid.Reposition();
		m_HonorScrollView.ResetPosition();
	}

	private void CheckLadderHonorState(Tab_LadderHonor vData)
	{
		// An honor total below HonorNeed wins over the claimed flag; otherwise bit vData.ID of
		// HonorBonusFlag separates claimed from claimable. Example: honor 50 and HonorNeed 80 give
		// NoOp even if that bit is set.
		int honor = LadderData.Honor;
		if (vData.HonorNeed > honor)
		{
			m_NoOpList.Add(vData);
		}
		else if (BitOperator.GetBitFlag(LadderData.HonorBonusFlag, vData.ID))
		{
			m_DoneList.Add(vData);
		}
		else
		{
			m_GetList.Add(vData);
		}
	}

	public void UpdatePosition()
	{
		m_HonorGrid.Reposition();
		m_HonorScrollView.ResetPosition();
	}

	public void UpdateLadderHonorPanel()
	{
		m_GetList.Clear();
		m_NoOpList.Clear();
		m_DoneList.Clear();
		foreach (KeyValuePair<int, Tab_LadderHonor> pair in DataInstance<Tab_LadderHonor>.Instance.GetData())
		{
			CheckLadderHonorState(pair.Value);
		}
		// No children are added here; the child index is the running position across the three
		// lists. Example: with 2 claimable and 3 unreached entries, the unreached ones fill
		// children 2 to 4 and the claimed ones start at child 5.
		int childIndex = 0;
		int startIndex = childIndex;
		for (int i = startIndex; i < m_GetList.Count; i++)
		{
			GameObject itemObj = ((Component)((Component)m_HonorGrid).transform.GetChild(i)).gameObject;
			this.CheckAndAddComp<HonorGiftItem>(itemObj).InitItem(m_GetList[i]);
			childIndex++;
		}
		startIndex = childIndex;
		for (int j = startIndex; j < startIndex + m_NoOpList.Count; j++)
		{
			GameObject itemObj = ((Component)((Component)m_HonorGrid).transform.GetChild(j)).gameObject;
			this.CheckAndAddComp<HonorGiftItem>(itemObj).InitItem(m_NoOpList[j - startIndex]);
			childIndex++;
		}
		startIndex = childIndex;
		for (int k = startIndex; k < startIndex + m_DoneList.Count; k++)
		{
			GameObject itemObj = ((Component)((Component)m_HonorGrid).transform.GetChild(k)).gameObject;
			this.CheckAndAddComp<HonorGiftItem>(itemObj).InitItem(m_DoneList[k - startIndex]);
			childIndex++;
		}
		m_HonorGrid.Reposition();
		m_HonorScrollView.ResetPosition();
	}

	public void InitHonorPoint()
	{
		// Leaves the label unchanged when no ladder data is loaded.
		if (LadderData != null)
		{
			m_HonorPoint.text = string.Concat(LadderData.Honor);
		}
	}

	public void InitTimeLimit()
	{
		m_TimitLimit.text = LadderUtils.GetRefreshTime();
	}
}
