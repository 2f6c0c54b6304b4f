/*
 * Hosts two panels, the unit panel and the equipment strengthen panel, and switches between them
 * through tab buttons, a cached tab id or events. Awake reads the cached id before binding,
 * applies the function-open hiding, registers click handlers and events through OnEnable, and then
 * opens either the cached tab or the unit tab. A tab id keeps the tab type in its last digit and
 * an index in the tens. InitPanel hides and disables both panels before enabling one. Dispose
 * unregisters the events and removes the button handlers.
 */
using System.Collections.Generic;
using Shark;
using ixlavo;
using ixlavo.hotfix;
using UnityEngine;
using Utils = ixlavo.hotfix.Utils;

public class ShenShouUIRoot : ComponentBase
{
    /// <summary>
    /// Selected from tab id % 10: 1 is the unit tab and 2 is the strengthen tab.
    /// </summary>
    public enum ShenShouTabType
    {
        ShenShou = 1,
        Strengthen
    }

    private ShenShouUnitUILogic m_ShenShouPanel;
    private ShenShouEquipUILogic m_StrengthenPanel;
    private Transform m_ShenShouTabBtn;
    private Transform m_StrengthenTabBtn;
    private GameObject m_ShenShouRedPoint;
    private GameObject m_StrengthenRedPoint;

    private AttributeList m_attrlist;

    private ShenShouData ShenShouData
    {
        get { return GameManager.gameManager.PlayerDataPool.ShenShouData; }
    }

    public override void Awake()
    {
        // Read before anything else; a negative value means no tab was cached.
        int nShowTableId = UIManager.GetCacheUIInfo();

        InitBind();

        InitFunctionOpen();
        OnEnable();
        if (nShowTableId >= 0)
        {
            SwitchTab(nShowTableId);
        }
        else
        {
            InitPanel(m_ShenShouTabBtn.gameObject);
        }
    }

    private void OnEnable()
    {
        InitClick();
        UpdateRedPoint();
        CEventManager.Instance.RegisterEvent<int>(EEventType.SwitchShenShouUI, SwitchTab);
        CEventManager.Instance.RegisterEvent<int,int>(EEventType.ItemMBtnOnClick, OnItemButtonClick);
        CEventManager.Instance.RegisterEvent(EEventType.ShenShouRedPointUpdate, UpdateRedPoint);
        CEventManager.Instance.RegisterEvent<long>(EEventType.SwitchShenShouStrengthenUI, ShowShenShouStrengPanel);
        CEventManager.Instance.RegisterEvent(EEventType.SwitchAddSelectCountPanel, ShowAddSelectCountPanel);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.SwitchShenShouUI, SwitchTab);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ItemMBtnOnClick, OnItemButtonClick);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShenShouRedPointUpdate, UpdateRedPoint);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.SwitchShenShouStrengthenUI, ShowShenShouStrengPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.SwitchAddSelectCountPanel, ShowAddSelectCountPanel);
    }

    public override void Dispose()
    {
        OnDisable();

        // Covers the three buttons wired in InitClick.
        for (int i = 0; i < 3; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }

        m_ShenShouPanel = null;
        m_StrengthenPanel = null;
        m_ShenShouTabBtn = null;
        m_StrengthenTabBtn = null;
        m_ShenShouRedPoint = null;
        m_StrengthenRedPoint = null;

        m_attrlist = null;
    }

    private void InitClick()
    {
        // Both tab buttons share one handler, which picks the tab from the clicked object's
        // parent. Each button must therefore be a direct child of the tab root in m_lstGameObj[2]
        // or [3].
        UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = OnShenShouTabClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = OnShenShouTabClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = OnCloseBtnClick;
    }

    private void InitBind()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        m_ShenShouPanel = this.CheckAndAddComp<ShenShouUnitUILogic>(m_attrlist.m_lstGameObj[0]);
        m_StrengthenPanel = this.CheckAndAddComp<ShenShouEquipUILogic>(m_attrlist.m_lstGameObj[1]);
        m_ShenShouTabBtn = m_attrlist.m_lstGameObj[2].transform;
        m_StrengthenTabBtn = m_attrlist.m_lstGameObj[3].transform;

        m_ShenShouRedPoint = m_attrlist.m_lstGameObj[4];
        m_StrengthenRedPoint = m_attrlist.m_lstGameObj[5];
    }

    private void InitFunctionOpen()
    {
        // The tab buttons are found by hierarchy path, so the paths must match the prefab.
        FunctionOpen vOpen = this.CheckAndAddComp<FunctionOpen>(rootObj);
        vOpen.m_HideObjList = new List<GameObject>();
        vOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/ShenShouTabBtn").gameObject);
        vOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/StrengthenTabBtn").gameObject);
        vOpen.CheckFunctionOpen();
    }

    public void OnShenShouTabClick(GameObject go)
    {
        GameObject tabBtn = go.transform.parent.gameObject;

        InitPanel(tabBtn);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// Any object other than the two tab roots leaves both panels hidden and no tab marked active.
    /// </summary>
    private void InitPanel(GameObject go)
    {
        ClearTab();
        ClearMainPanel();
        if (go == m_ShenShouTabBtn.gameObject)
        {
            SetTabBtn(m_ShenShouTabBtn, true);
            m_ShenShouPanel.rootObj.SetActive(true);
            m_ShenShouPanel.OnEnable();
            return;
        }
        if (go == m_StrengthenTabBtn.gameObject)
        {
            SetTabBtn(m_StrengthenTabBtn, true);
            m_StrengthenPanel.rootObj.SetActive(true);
            m_StrengthenPanel.OnEnable();
        }
    }

    private void ClearTab()
    {
        SetTabBtn(m_ShenShouTabBtn, false);
        SetTabBtn(m_StrengthenTabBtn, false);
    }

    private void ClearMainPanel()
    {
        m_ShenShouPanel.rootObj.SetActive(false);
        m_ShenShouPanel.OnDisable();
        m_StrengthenPanel.rootObj.SetActive(false);
        m_StrengthenPanel.OnDisable();
    }

    private void SetTabBtn(Transform trans, bool nActive)
    {
        Transform tran = null;
        tran = trans.Find("InactiveBtn");
        if (tran != null)
        {
            tran.gameObject.SetActive(!nActive);
        }
        tran = trans.Find("ActivityBtn");
        if (tran != null)
        {
            tran.gameObject.SetActive(nActive);
        }
    }

    public void OnCloseBtnClick(GameObject go)
    {
        CEventManager.Instance.FireEvent(EEventType.DoubleClickCloseEquipUI);
        UIManager.CloseUI(341, true, false, null);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
    }

    /// <summary>
    /// Caches the id and then picks the panel by its last digit: 32 gives 2 and the strengthen tab,
    /// while 31, 0 and 5 all fall to the unit tab.
    /// </summary>
    private void SwitchTab(int nTableId)
    {
        UIManager.AddCacheUIInfo(nTableId);
        switch ((ShenShouTabType)(nTableId % 10))
        {
            case ShenShouTabType.Strengthen:
                InitPanel(m_StrengthenTabBtn.gameObject);
                break;
            default:
                InitPanel(m_ShenShouTabBtn.gameObject);
                break;
        }
    }

    /// <summary>
    /// Tab 2 with index 3 becomes 32. A negative index is clamped to 0, which leaves just the tab
    /// id.
    /// </summary>
    private void OnItemButtonClick(int nTabId, int nIndex)
    {
        nIndex = Mathf.Max(0, nIndex);
        SwitchTab(nIndex * 10 + nTabId);
    }

    private void ShowAddSelectCountPanel()
    {
        // Forces the unit tab (id 1) before the event passes the root object on.
        SwitchTab(1);
        CEventManager.Instance.FireEvent<GameObject>(EEventType.GameObjectShowAddSelectCountPanel, rootObj);
    }

    private void UpdateRedPoint()
    {
        m_ShenShouRedPoint.SetActive(ShenShouData.CanShowShenShouUnitRedPoint());
        m_StrengthenRedPoint.SetActive(ShenShouData.CanShowStrengthenRedPoint());
    }

    /// <summary>
    /// Goes straight to InitPanel without caching, and fires the guid event only after the
    /// strengthen panel has been activated and enabled.
    /// </summary>
    private void ShowShenShouStrengPanel(long lGuid)
    {
        InitPanel(m_StrengthenTabBtn.gameObject);
        CEventManager.Instance.FireEvent(EEventType.ShenShouStrengShowEquip, lGuid);
    }

    /// <summary>
    /// Matches the UI callback signature; param[0] is unboxed as the tab id and param[1] as the
    /// index, so both must be boxed ints.
    /// </summary>
    public static void ItemButtonOnClick(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.ItemMBtnOnClick, (int)param[0], (int)param[1]);
    }
}
