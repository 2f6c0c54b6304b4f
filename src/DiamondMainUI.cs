/*
 * Drives a gem window with four content panels (inlay, CuiLian, ChaiJie and strengthen), a
 * right-hand tab strip and red-point markers. Awake reads the scene objects out of the root's
 * AttributeList by fixed index and sets up each panel's component. It then subscribes to global
 * add and remove button events, which register or drop the window's item-selection and red-point
 * handlers. Start restores the last cached tab or falls back to Inlay, and every tab change hides
 * all panels, shows one and writes that tab back to the UIManager cache. Dispose undoes both
 * layers of event registration.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using System.Linq;
using Shark;
using Games.GlobeDefine;

public class DiamondMainUI : ComponentBase
{

    #region 成员

    /// <summary>
    /// The Switch*Tab click handlers read the name of this page's curActivePage to check that a
    /// known tab is active.
    /// </summary>
    UIAttributePage RightTabAttributePage;
    GameObject RightTabBtns;

    GameObject m_InlayPanel;            //宝石镶嵌界面。
    GameObject m_InlayRedPoint;

    GameObject m_CuiLianPanel;         //宝石淬炼界面。
    GameObject m_CuiLianRedPoint;

    GameObject m_ChaiJiePanel;           //宝石拆解界面。

    GameObject m_StrengthenPanel;
    GameObject m_StrengthenRedPoint;

    /// <summary>
    /// Holds -1 as a "no tab chosen" value, which Start tests before defaulting to Inlay.
    /// </summary>
    GameDefine_Globe.TattooPanelTabType m_currentTabIndex;

    /// <summary>
    /// While this is true, SwitchTab and every Switch*Tab handler return without changing panels.
    /// </summary>
    bool m_bLoading;

    #endregion

    #region 生命周期

    void InitVariables()
    {
        m_currentTabIndex = (GameDefine_Globe.TattooPanelTabType)(-1);
    }



    /// <summary>
    /// InitInspector must run before HandleOnEnable, because the red-point update there uses
    /// m_StrengthenRedPoint. Calling HandleOnEnable with the window's own name registers the inner
    /// handlers at once, without waiting for an AddButtonEvent.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();
        InitFunctionOpen();
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.AddButtonEvent, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.RemoveButtonEvent, HandleOnDisable);
    }

    /// <summary>
    /// Everything here depends on fixed list positions. objList holds 0 for the tab page, 1 for the
    /// tab container, 2-4 for the inlay panel, red point and button, and 5-7 for the same CuiLian
    /// objects. It then holds 8-9 for the ChaiJie panel and button with no red point, and 10-12 for
    /// the strengthen button, panel and red point. buttonList[0] is the close button, so reordering
    /// the prefab lists rewires the window.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList     = rootObj.GetComponent<AttributeList>();
        List<GameObject> objList   = attrList.m_lstGameObj;
        List<UILabel> labelList    = attrList.m_lstLabel;
        List<UIButton> buttonList  = attrList.m_lstUIButton;

        RightTabAttributePage      = objList[0].GetComponent<UIAttributePage>();
        RightTabBtns               = objList[1];

        m_InlayPanel               = objList[2];
        m_InlayRedPoint            = objList[3];
        CheckAndAddComp<InlayPanel>(m_InlayPanel);
        objList[4].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchInlayTab));

        m_CuiLianPanel             = objList[5];
        m_CuiLianRedPoint          = objList[6];
        CheckAndAddComp<DiamondCuiLianUI>(m_CuiLianPanel);
        objList[7].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchCuiLianTab));

        m_ChaiJiePanel             = objList[8];
        CheckAndAddComp<DiamondChaiJieUI>(m_ChaiJiePanel);
        objList[9].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchChaiJieTab));

        buttonList[0].onClick.Add(new EventDelegate(CloseBtnOnClick));

        objList[10].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchStrengthenTab));
        m_StrengthenPanel = objList[11];
        m_StrengthenRedPoint = objList[12];
        CheckAndAddComp<DiamondQiangHuaPanel>(m_StrengthenPanel);
    }

    void InitFunctionOpen()
    {
        // Each path must exist under the root, otherwise the .gameObject access fails; the
        // strengthen tab is not handed to FunctionOpen.
        FunctionOpen compFunc = CheckAndAddComp<FunctionOpen>(rootObj);
        compFunc.m_HideObjList = new List<GameObject>();
        compFunc.m_HideObjList.Add(rootTransform.Find("MainPanel/RightTabBtns/InlayTab").gameObject);
        compFunc.m_HideObjList.Add(rootTransform.Find("MainPanel/RightTabBtns/CuiLianTab").gameObject);
        compFunc.m_HideObjList.Add(rootTransform.Find("MainPanel/RightTabBtns/ChaiJieTab").gameObject);
        compFunc.CheckFunctionOpen();
    }


    /// <summary>
    /// The string event is broadcast with an object name, and IsEqualObjName makes only this
    /// window's name take effect. After registering, the current inlay, CuiLian and strengthen
    /// red-point states are pulled once.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<CItem>(EEventType.OnItemSelectedChanged,SelectedAppointedEquip);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.RedPoint_ShowInlayRedPoint, ShowInlayRedPoint);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.RedPoint_ShowDiamondCuiLianRedPoint, ShowCuiLianRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.RedPoint_UpdateDiamondStrengthenRedPoint, UpdateDiamondStrengthenRedPoint);

        // The red-point manager may not exist yet, so the initial checks are skipped when it is
        // null; the disable path below does the same.
        if (GameManager.gameManager.UpAndRedPointManager != null)
        {
            GameManager.gameManager.UpAndRedPointManager.CheckInlayRedPoint();
            GameManager.gameManager.UpAndRedPointManager.CheckDiamondCuiLianRedPoint();
            UpdateDiamondStrengthenRedPoint();
        }
    }

    /// <summary>
    /// Removes the same four handlers that HandleOnEnable added. The inlay and CuiLian checks still
    /// run afterwards, but this window's red-point handlers are no longer registered.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.OnItemSelectedChanged, SelectedAppointedEquip);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.RedPoint_ShowInlayRedPoint, ShowInlayRedPoint);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.RedPoint_ShowDiamondCuiLianRedPoint, ShowCuiLianRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.RedPoint_UpdateDiamondStrengthenRedPoint, UpdateDiamondStrengthenRedPoint);

        if (GameManager.gameManager.UpAndRedPointManager != null)
        {
            GameManager.gameManager.UpAndRedPointManager.CheckInlayRedPoint();
            GameManager.gameManager.UpAndRedPointManager.CheckDiamondCuiLianRedPoint();
        }
    }

    /// <summary>
    /// A cached value of 0 or more is cast to the tab enum and goes through SwitchTab, which also
    /// triggers the tab button. Otherwise Inlay is shown directly, and only when no tab is set and
    /// nothing is loading.
    /// </summary>
    void Start()
    {
        int cacheUIType = UIManager.GetCacheUIInfo();
        if (cacheUIType >= 0)
        {
            SwitchTab((GameDefine_Globe.TattooPanelTabType)cacheUIType);
        }
        else
        {
            if (m_currentTabIndex == (GameDefine_Globe.TattooPanelTabType)(-1) && !m_bLoading)
                SetActiveContentTab(GameDefine_Globe.TattooPanelTabType.Inlay);
        }
	}
    

    #endregion
    #region UI事件

    public void CloseBtnOnClick()
    {
        // The tattoo red-point event fires before the UI is closed, then the close sound plays at
        // full volume.
        CEventManager.Instance.FireEvent(EEventType.RedPoint_TattooRedPoint);
        UIManager.CloseUI(452);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002,1f);
    }
    #endregion

    #region 切换页签
    /// <summary>
    /// Clearing every panel first leaves exactly one visible after SetActiveContentTab, or none for
    /// an unknown tab value.
    /// </summary>
    private void CloseAllPanel()
    {
        m_InlayPanel.SetActive(false);
        m_CuiLianPanel.SetActive(false);
        m_ChaiJiePanel.SetActive(false);
        m_StrengthenPanel.SetActive(false);
    }

    /// <summary>
    /// Only CuiLian and ChaiJie have Init rerun each time they are shown. The tab is cached even
    /// for a value that matches no case, so Start will try to restore it on the next open.
    /// </summary>
    private void SetActiveContentTab(GameDefine_Globe.TattooPanelTabType tabIndex)
    {
        CloseAllPanel();
        switch (tabIndex)
        {
            case GameDefine_Globe.TattooPanelTabType.Inlay:
                m_InlayPanel.SetActive(true);
                break;
            case GameDefine_Globe.TattooPanelTabType.CuiLian:
                m_CuiLianPanel.SetActive(true);
                CheckAndAddComp<DiamondCuiLianUI>(m_CuiLianPanel).Init();
                break;
            case GameDefine_Globe.TattooPanelTabType.ChaiJie:
                m_ChaiJiePanel.SetActive(true);
                CheckAndAddComp<DiamondChaiJieUI>(m_ChaiJiePanel).Init();
                break;
            case GameDefine_Globe.TattooPanelTabType.StrengthenDiamond:
                m_StrengthenPanel.SetActive(true);
                break;
            default:
                break;
        }
        UIManager.AddCacheUIInfo((int)tabIndex);
    }

    /// <summary>
    /// Besides showing the panel, this finds the tab child named after the enum and invokes its
    /// InactiveBtn's onClickObj, so the right-hand tab strip follows. A missing tab child is
    /// skipped silently.
    /// </summary>
    void SwitchTab(GameDefine_Globe.TattooPanelTabType type)
    {
        if (m_bLoading) { return; }

        SetActiveContentTab(type);
        Debug.LogError(type.ToString());
        // The tab button is found by the enum name, so each child under RightTabBtns must be named
        // like its TattooPanelTabType value followed by "Tab".
        Transform tabTrans = RightTabBtns.transform.Find(type.ToString() + "Tab");
        if (tabTrans != null)
        {
            GameObject tabGo = tabTrans.gameObject;
            ProUIButton btn01 = tabGo.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (btn01 != null && btn01.onClickObj != null)
            {
                btn01.onClickObj.Invoke(btn01);
            }
        }
    }

    /// <summary>
    /// These click handlers only check that the active page name maps to one of the four tab types,
    /// not that it matches their own tab, before showing their panel.
    /// </summary>
    private void SwitchInlayTab()
    {
        if (m_bLoading) { return; }
        string tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(tab_Name) == (GameDefine_Globe.TattooPanelTabType)(-1))
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TattooPanelTabType.Inlay);
    }

    private void SwitchCuiLianTab()
    {
        if (m_bLoading) { return; }
        string tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(tab_Name) == (GameDefine_Globe.TattooPanelTabType)(-1))
        {
            Debug.LogError("TattooPanel : SwitchCuiLianTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TattooPanelTabType.CuiLian);
    }

    private void SwitchStrengthenTab()
    {
        if (m_bLoading) { return; }
        string tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(tab_Name) == (GameDefine_Globe.TattooPanelTabType)(-1))
        {
            Debug.LogError("TattooPanel : SwitchChaiJieTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TattooPanelTabType.StrengthenDiamond);
    }

    private void SwitchChaiJieTab()
    {
        if (m_bLoading) { return; }
        string tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(tab_Name) == (GameDefine_Globe.TattooPanelTabType)(-1))
        {
            Debug.LogError("TattooPanel : SwitchChaiJieTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TattooPanelTabType.ChaiJie);
    }
    #endregion

    /// <summary>
    /// Called through RedPoint_ShowInlayRedPoint with the visibility already decided by the
    /// red-point manager.
    /// </summary>
    private void ShowInlayRedPoint(bool isShow)
    {
        m_InlayRedPoint.SetActive(isShow);
    }

    private void ShowCuiLianRedPoint(bool isShow)
    {
        m_CuiLianRedPoint.SetActive(isShow);
    }

    /// <summary>
    /// Asks the manager afresh each time, both from HandleOnEnable and from the
    /// RedPoint_UpdateDiamondStrengthenRedPoint event.
    /// </summary>
    private void UpdateDiamondStrengthenRedPoint()
    {
        m_StrengthenRedPoint.SetActive(GameManager.gameManager.UpAndRedPointManager.CheckDiamondStrengthenRedPoint());
    }

    /// <summary>
    /// Names follow the enum-plus-"Tab" pattern that SwitchTab relies on; any other name yields -1,
    /// which the click handlers treat as an error.
    /// </summary>
    private GameDefine_Globe.TattooPanelTabType GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "InlayTab":
                return GameDefine_Globe.TattooPanelTabType.Inlay;
            case "CuiLianTab":
                return GameDefine_Globe.TattooPanelTabType.CuiLian;
            case "ChaiJieTab":
                return GameDefine_Globe.TattooPanelTabType.ChaiJie;
            case "StrengthenDiamondTab":
                return GameDefine_Globe.TattooPanelTabType.StrengthenDiamond;
            default:
                return (GameDefine_Globe.TattooPanelTabType)(-1);
        }
    }

    /// <summary>
    /// Sorts the equip pack by GetEquipAttrTab.Component ascending and stores the position of the
    /// first item whose adjusted equip point is not None and equals the selected equip's. For
    /// example, with sorted points [3, 5] and a selected equip at point 5, SelectedEquipIndex
    /// becomes 1. With no match, the index is left unchanged.
    /// </summary>
    private void SelectedAppointedEquip(CItem equip)
    {
        List<CItem> equipList = GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.OrderBy(item => item.GetEquipAttrTab.Component).ToList();
        int count = equipList.Count;
        for (int i = 0; i < count; i++)
        {
            CItem item = equipList[i];
            EEquipPoint index = (EEquipPoint)GameManager.gameManager.PlayerDataPool.InlayData.AdjustEquipPoint(item);
            if (index != EEquipPoint.None && (int)index == GameManager.gameManager.PlayerDataPool.InlayData.AdjustEquipPoint(equip))
            {
                GameManager.gameManager.PlayerDataPool.InlayData.SelectedEquipIndex = i;
                break;
            }
        }
    }


    #region 清除数据
    /// <summary>
    /// Runs the disable path with the window's own name so the inner handlers are dropped, then
    /// removes the two outer button-event subscriptions added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AddButtonEvent, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.RemoveButtonEvent, HandleOnDisable);
    }
    #endregion

}
