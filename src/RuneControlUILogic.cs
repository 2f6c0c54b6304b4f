/*
 * Hosts the rune window with three panels, set, decompose and compose, each shown by its tab. On
 * enable it binds the widgets, attaches the three panel logic components and hooks the tab and
 * close buttons; on Awake it opens the tab cached by UIManager, else the set tab. A tab is shown
 * by resetting all panels and tab states and then enabling one, and the same path serves button
 * clicks, Rune_Switch_Table events and item button events.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games;
using Games.Item;
using Games.GlobeDefine;
using Games.LogicObj;


internal class RuneControlUILogic : ComponentBase
{
	/// <summary>
	/// Values 0 to 2 are the numbers stored with UIManager.AddCacheUIInfo and passed to SwitchTab.
	/// </summary>
	public enum RuneTabType
	{
		RuneSet=0,
		RuneDecompose,
		RuneCompose,
	};

	private GameObject m_RuneSetPanel;
	private GameObject m_RuneDecomposePanel;
	private GameObject m_RuneComposePanel;

	private Transform m_RuneSetTabBtn;
	private Transform m_RuneDecomposeTabBtn;
	private Transform m_RuneComposeTabBtn;

	private GameObject m_RuneSetRedPoint;

	private AttributeList m_attrlist;


	RuneData RuneData
	{
		get {return GameManager.gameManager.PlayerDataPool.RuneData;}
	}

	public override void Awake()
	{
		// HandleOnEnable must run before Start because InitBind sets the tab transforms that Start
		// uses.
		HandleOnEnable(rootObj.name);
		Start();

		CEventManager.Instance.RegisterEvent<string>(EEventType.CommonUIState_OnEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.CommonUIState_OnDisable, HandleOnDisable);
	}

	private void Start()
	{
		// A non-negative cached value is a RuneTabType number, e.g. 2 reopens the compose tab; a
		// negative one falls back to the set tab.
		int cacheUIInfo = UIManager.GetCacheUIInfo();
		if (cacheUIInfo >= 0)
		{
			SwitchTab(cacheUIInfo);
			return;
		}
		OnRuneTabClick(m_RuneSetTabBtn.GetChild(0).gameObject);
	}

	private void HandleOnEnable(string str)
	{
		if (!IsEqualObjName(str))
		{
			return;
		}
		// InitBind runs on every enable of this object, so bindings and panel components are set
		// up again each time.
		InitBind();
		UpdateRedPoint();
		CEventManager.Instance.RegisterEvent<int>(EEventType.Rune_Switch_Table, SwitchTab);
		CEventManager.Instance.RegisterEvent<int, int>(EEventType.Notify_Item_ButtonEvent, OnItemButtonClick);
		CEventManager.Instance.RegisterEvent(EEventType.Rune_Update_Redpoint, UpdateRedPoint);
	}

	private void HandleOnDisable(string str)
	{
		if (!IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.Rune_Switch_Table, SwitchTab);
		CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.Notify_Item_ButtonEvent, OnItemButtonClick);
		CEventManager.Instance.UnRegisterEvent(EEventType.Rune_Update_Redpoint, UpdateRedPoint);
	}

	private void InitBind()
	{
		m_attrlist = GetAttrList();

		m_RuneSetPanel = m_attrlist.m_lstGameObj[0];
		m_RuneDecomposePanel = m_attrlist.m_lstGameObj[1];
		m_RuneComposePanel = m_attrlist.m_lstGameObj[2];

		m_RuneSetTabBtn = m_attrlist.m_lstGameObj[3].transform;
		m_RuneDecomposeTabBtn = m_attrlist.m_lstGameObj[4].transform;
		m_RuneComposeTabBtn = m_attrlist.m_lstGameObj[5].transform;

		m_RuneSetRedPoint = m_attrlist.m_lstGameObj[6];

		CheckAndAddComp<RuneComposeUILogic>(m_RuneComposePanel);
		CheckAndAddComp<RuneDecomposeUILogic>(m_RuneDecomposePanel);
		CheckAndAddComp<RuneSetUILogic>(m_RuneSetPanel);

		UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = OnRuneTabClick;
		UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = OnRuneTabClick;
		UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = OnRuneTabClick;
		UIEventListener.Get(m_attrlist.m_lstUIButton[3].gameObject).onClick = OnCloseBtnClick;

		InitFunctionOpen();
	}

	private void InitFunctionOpen()
	{
		FunctionOpen functionOpen = CheckAndAddComp<FunctionOpen>(rootObj);
		functionOpen.m_HideObjList = new List<GameObject>();
		// These paths must match the prefab hierarchy; a Find that returns null makes the
		// gameObject access throw.
		functionOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/SetTabBtn").gameObject);
		functionOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/DecomposeTabBtn").gameObject);
		functionOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/ComposeTabBtn").gameObject);
		functionOpen.CheckFunctionOpen();
	}

	/// <summary>
	/// go is the clicked button and its parent is the tab transform compared against the three
	/// tabs. Every tab and panel is reset first, so a parent matching none leaves all panels
	/// hidden.
	/// </summary>
	public void OnRuneTabClick(GameObject go)
	{
		GameObject parentGo = go.transform.parent.gameObject;
		if(!CanShowPanel(parentGo))
			return;
		ClearTab();
		ClearMainPanel();
		if(parentGo == m_RuneSetTabBtn.gameObject)
		{
			SetTabBtn(m_RuneSetTabBtn,true);
			m_RuneSetPanel.SetActive(true);

		}
		else if(parentGo == m_RuneDecomposeTabBtn.gameObject)
		{
			SetTabBtn(m_RuneDecomposeTabBtn,true);
			m_RuneDecomposePanel.SetActive(true);
		}
		else if(parentGo == m_RuneComposeTabBtn.gameObject)
		{
			SetTabBtn(m_RuneComposeTabBtn,true);
			m_RuneComposePanel.SetActive(true);
		}
	}

	private void ClearTab()
	{
		SetTabBtn(m_RuneSetTabBtn, false);
		SetTabBtn(m_RuneDecomposeTabBtn, false);
		SetTabBtn(m_RuneComposeTabBtn, false);
	}

	private void ClearMainPanel()
	{
		m_RuneSetPanel.SetActive(false);
		m_RuneDecomposePanel.SetActive(false);
		m_RuneComposePanel.SetActive(false);
	}

	/// <summary>
	/// Shows ActivityBtn and hides InactiveBtn when nActive is true, the reverse when false;
	/// missing children are skipped.
	/// </summary>
	private void SetTabBtn(Transform trans,bool nActive)
	{
		Transform transform = null;

		transform = trans.Find("InactiveBtn");
		if (transform != null)
			transform.gameObject.SetActive(!nActive);
		
		
		transform = trans.Find("ActivityBtn");
		if (transform != null)
			transform.gameObject.SetActive(nActive);
	}

	public void OnCloseBtnClick(GameObject go)
	{
		// The event is raised before the window is closed.
		CEventManager.Instance.FireEvent(EEventType.Rune_Close_Click);

		UIManager.CloseUI(256, true, false, null, new object[0]);

		GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
	}

	/// <summary>
	/// Values outside the enum fall to the set tab through default. The value is cached as given,
	/// then the tab's first child is passed so OnRuneTabClick resolves back to the tab through its
	/// parent.
	/// </summary>
	void SwitchTab(int nTableId)
	{
		GameObject go = null;
		switch ((RuneTabType)nTableId)
		{
		default:
		case RuneTabType.RuneSet:
			go = m_RuneSetTabBtn.gameObject;
			break;
		case RuneTabType.RuneDecompose:
			go = m_RuneDecomposeTabBtn.gameObject;
			break;
		case RuneTabType.RuneCompose:
			go = m_RuneComposeTabBtn.gameObject;
			break;
		};
		if (!CanShowPanel(go))
		{
			return;
		}
		UIManager.AddCacheUIInfo(nTableId);
		OnRuneTabClick(go.transform.GetChild(0).gameObject);
	}

	void OnItemButtonClick(int nTabId,int nIndex)
	{
		// Combines index and tab as nIndex * 10 + nTabId with negative indexes clamped to 0, e.g.
		// tab 2 index 0 gives 2 (compose), while index 1 gives 12, which SwitchTab treats as the
		// set tab.
		nIndex = Mathf.Max(0, nIndex);
		SwitchTab(nIndex * 10 + nTabId);
	}

	void UpdateRedPoint()
	{
		m_RuneSetRedPoint.SetActive(RuneData.CanShowRedPoint());
	}
	
	/// <summary>
	/// Always returns true, so every tab can be shown.
	/// </summary>
	bool CanShowPanel(GameObject go)
	{
		
		return true;

	}

	/// <summary>
	/// param must hold two boxed ints, tab then index; they are rebroadcast as
	/// Notify_Item_ButtonEvent, which OnItemButtonClick handles while this window is enabled.
	/// </summary>
	public static void ItemButtonOnClick(bool bSuccess,object[] param)
	{
		CEventManager.Instance.FireEvent(EEventType.Notify_Item_ButtonEvent,(int)param[0],(int)param[1]);
	}

	/// <summary>
	/// Removes the per-enable handlers, then the enable and disable listeners added in Awake.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);

		CEventManager.Instance.UnRegisterEvent<string>(EEventType.CommonUIState_OnEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.CommonUIState_OnDisable, HandleOnDisable);
	}

}
