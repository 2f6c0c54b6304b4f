/*
 * Runs the world server window's tabbed side bar. Awake finds each tab's panel and button, adds
 * the logic component to each panel, wires every button to BtnOnClick and then opens a starting
 * tab. Only one panel is shown at a time: BtnOnClick hides all of them and sets every button to
 * its inactive look, then shows the panel and active look for the clicked tab. Tabs 1 to 5 can
 * also be chosen through the SwitchRadioTab event, which OnOpenUI fires. Each tab click stores its
 * index with UIManager.AddCacheUIInfo so the same tab can be opened again later.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldServerUIControlcs : ComponentBase
{
    GameObject m_WorldServerPanel;

    GameObject m_MaiMoDaoPanel;

    WorldNoticeUILogic m_NoticePanel;

    GameObject m_QianFaMoKuPanel;

    GameObject m_YiLuoZhanJingPanel;

    GameObject m_ShenShiKuangMaiPanel;

    Transform m_WorldBtn;
    Transform m_MaiMoDaoBtn;
    Transform m_NoticeBtn;
    Transform m_QianFaMoKuBtn;
    Transform m_YiLuoZhanJingBtn;

    Transform m_ShenShiKuangMaiBtn;

    public override void Awake()
    {
        // Only the last decimal digit of the cached value is used. A cached 23 gives tab 3,
        // YiLuoZhanJing, and 0 or a negative value falls back to the world tab.
        int initTabIndex = UIManager.GetCacheUIInfo() % 10;

        AttributeList allAttribute = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjs = allAttribute.m_lstGameObj;

        //右侧按钮
        //伊洛战荆
        m_YiLuoZhanJingPanel = rootTransform.Find("MainPanel/YiLuoZhanJingPanel").gameObject;
        CheckAndAddComp<YiLuoZhanJingUILogic>(m_YiLuoZhanJingPanel);
        //沈世矿脉
        m_ShenShiKuangMaiPanel = rootTransform.Find("MainPanel/ShenShiKuangMaiPanel").gameObject;
        CheckAndAddComp<ShenShiKuangMai>(m_ShenShiKuangMaiPanel);
        //沈世矿脉RightTab
        m_ShenShiKuangMaiBtn = rootTransform.Find("Btn/RightTabBtns/ShenShiKuangMaiBtn");
        // Click handlers go on the first child of each tab button. BtnOnClick climbs to the parent
        // to tell which tab was clicked.
        UIEventListener.Get(m_ShenShiKuangMaiBtn.GetChild(0).gameObject).onClick = BtnOnClick;
        //伊洛战荆RightTab
        m_YiLuoZhanJingBtn = rootTransform.Find("Btn/RightTabBtns/YiLuoZhanJingTabBtn");
        UIEventListener.Get(m_YiLuoZhanJingBtn.GetChild(0).gameObject).onClick = BtnOnClick;
        //潜法密库
        m_QianFaMoKuPanel = gameObjs[0];
        m_QianFaMoKuBtn = gameObjs[1].transform;
        CheckAndAddComp<QianFaMoKu>(m_QianFaMoKuPanel);
        UIEventListener.Get(m_QianFaMoKuBtn.GetChild(0).gameObject).onClick = BtnOnClick;
        //迈向巅峰RightTab
        m_WorldBtn = gameObjs[2].transform;
        UIEventListener.Get(m_WorldBtn.GetChild(0).gameObject).onClick = BtnOnClick;
        // //大乱斗RightTab
        m_MaiMoDaoBtn = gameObjs[3].transform;
        UIEventListener.Get(m_MaiMoDaoBtn.GetChild(0).gameObject).onClick = BtnOnClick;
        //公告(Boss)RightTab
        m_NoticeBtn = gameObjs[5].transform;
        UIEventListener.Get(m_NoticeBtn.GetChild(0).gameObject).onClick = BtnOnClick;

        //面板
        m_WorldServerPanel = gameObjs[6];
        //迈向巅峰
        this.CheckAndAddComp<WorldServerUILogic>(m_WorldServerPanel);
        //公告
        m_NoticePanel = this.CheckAndAddComp<WorldNoticeUILogic>(gameObjs[7]);
        //大乱斗
        m_MaiMoDaoPanel = gameObjs[8];
        this.CheckAndAddComp<ManMoDaoUILogic>(m_MaiMoDaoPanel);
        //关闭Panel按钮
        gameObjs[9].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUIBtnOnClick));

        // Runs before the first tab opens, so FunctionOpen has its button list before anything is
        // shown.
        InitFunctionOpen();
        // Registers SwitchTab for SwitchRadioTab so an open window can change tabs by event.
        OnEnable();

        //默认打开“迈向巅峰”
        if (initTabIndex <= 0)
        {
            BtnOnClick(m_WorldBtn.GetChild(0).gameObject);
        }
        else
        {
            SwitchTab(initTabIndex);
        }
    }

    void InitFunctionOpen()
    {
        // The listed buttons under Btn/RightTabBtns are handed to the FunctionOpen component on
        // Btn, and then CheckFunctionOpen runs on that list.
        FunctionOpen tmpFunctionOpen = CheckAndAddComp<FunctionOpen>(rootTransform.Find("Btn").gameObject);
        tmpFunctionOpen.m_HideObjList = new List<GameObject>();
        tmpFunctionOpen.m_HideObjList.Add(rootTransform.Find("Btn/RightTabBtns/BossTabBtn").gameObject);
        tmpFunctionOpen.m_HideObjList.Add(rootTransform.Find("Btn/RightTabBtns/NoticeTabBtn").gameObject);
        tmpFunctionOpen.m_HideObjList.Add(rootTransform.Find("Btn/RightTabBtns/YiLuoZhanJingTabBtn").gameObject);
        tmpFunctionOpen.m_HideObjList.Add(rootTransform.Find("Btn/RightTabBtns/QianFaMoKuTabBtn").gameObject);
        tmpFunctionOpen.m_HideObjList.Add(rootTransform.Find("Btn/RightTabBtns/ShenShiKuangMaiBtn").gameObject);
        tmpFunctionOpen.CheckFunctionOpen();
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.SwitchRadioTab, SwitchTab);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.SwitchRadioTab, SwitchTab);
    }

    void SwitchTab(int info)
    {
        // Case numbers match the indices BtnOnClick stores with AddCacheUIInfo. Case 0, the world
        // tab, and any number above 5 change nothing.
        switch (info)
        {
            case 0:
                break;
            case 1://大乱斗
                BtnOnClick(m_MaiMoDaoBtn.GetChild(0).gameObject);
                break;
            case 2://公告
                BtnOnClick(m_NoticeBtn.GetChild(0).gameObject);
                break;
            case 3://伊洛战荆
                BtnOnClick(m_YiLuoZhanJingBtn.GetChild(0).gameObject);
                break;
            case 4://潜法密库
                BtnOnClick(m_QianFaMoKuBtn.GetChild(0).gameObject);
                break;
            case 5://沈世矿脉
                BtnOnClick(m_ShenShiKuangMaiBtn.GetChild(0).gameObject);
                break;
        }
    }

    void SetAllPanelFalse()
    {
        // The notice panel is reached through its component's rootObj; the other panels are set
        // directly as game objects.
        m_WorldServerPanel.SetActive(false);
        m_NoticePanel.rootObj.SetActive(false);
        m_MaiMoDaoPanel.SetActive(false);
        m_YiLuoZhanJingPanel.SetActive(false);
        m_QianFaMoKuPanel.SetActive(false);
        m_ShenShiKuangMaiPanel.SetActive(false);
        SetRightBtnFalse(m_WorldBtn);
        SetRightBtnFalse(m_MaiMoDaoBtn);
        SetRightBtnFalse(m_NoticeBtn);
        SetRightBtnFalse(m_YiLuoZhanJingBtn);
        SetRightBtnFalse(m_QianFaMoKuBtn);
        SetRightBtnFalse(m_ShenShiKuangMaiBtn);
    }

    void SetRightBtnFalse(Transform vTras)
    {
        // Each tab button holds an ActivityBtn child for the selected look and an InactiveBtn
        // child for the unselected one. These two methods show exactly one of them.
        vTras.Find("ActivityBtn").gameObject.SetActive(false);
        vTras.Find("InactiveBtn").gameObject.SetActive(true);
    }

    void SetRightBtnTrue(Transform vTras)
    {
        vTras.Find("ActivityBtn").gameObject.SetActive(true);
        vTras.Find("InactiveBtn").gameObject.SetActive(false);
    }

    #region 侧边按钮
    //vObj 子图片
    public void BtnOnClick(GameObject vObj)
    {
        // Hiding everything first means each branch below only has to turn its own tab on. A vObj
        // that matches no tab leaves every panel hidden.
        SetAllPanelFalse();

        vObj = vObj.transform.parent.gameObject;

        // The parent's transform is compared against the stored tab transforms, so the handler
        // must sit on a direct child of a tab button.
        if (vObj.transform ==  m_WorldBtn)
        {
            // The stored number is the same one SwitchTab takes, and Awake reads it back modulo
            // 10.
            UIManager.AddCacheUIInfo(0);
            m_WorldServerPanel.SetActive(true);
            SetRightBtnTrue(m_WorldBtn);

            // Besides SetActive, the YiLuoZhanJing and ShenShiKuangMai components also get
            // SetRootObjActive, which is true only in their own branch.
            CheckAndAddComp<YiLuoZhanJingUILogic>(m_YiLuoZhanJingPanel).SetRootObjActive(false);
            CheckAndAddComp<ShenShiKuangMai>(m_ShenShiKuangMaiPanel).SetRootObjActive(false);
        }
        else if (vObj.transform == m_MaiMoDaoBtn)
        {
            UIManager.AddCacheUIInfo(1);
            m_MaiMoDaoPanel.SetActive(true);
            SetRightBtnTrue(m_MaiMoDaoBtn);

            CheckAndAddComp<YiLuoZhanJingUILogic>(m_YiLuoZhanJingPanel).SetRootObjActive(false);
            CheckAndAddComp<ShenShiKuangMai>(m_ShenShiKuangMaiPanel).SetRootObjActive(false);
        }
        else if (vObj.transform == m_NoticeBtn)
        {
            UIManager.AddCacheUIInfo(2);
            m_NoticePanel.rootObj.SetActive(true);
            // Calling OnEnable here registers the notice handler again and sends a fresh notice
            // request each time this tab opens.
            m_NoticePanel.OnEnable();
            SetRightBtnTrue(m_NoticeBtn);

            CheckAndAddComp<YiLuoZhanJingUILogic>(m_YiLuoZhanJingPanel).SetRootObjActive(false);
            CheckAndAddComp<ShenShiKuangMai>(m_ShenShiKuangMaiPanel).SetRootObjActive(false);
        }
        else if (vObj.transform == m_YiLuoZhanJingBtn)
        {
            UIManager.AddCacheUIInfo(3);
            m_YiLuoZhanJingPanel.SetActive(true);
            SetRightBtnTrue(m_YiLuoZhanJingBtn);

            CheckAndAddComp<YiLuoZhanJingUILogic>(m_YiLuoZhanJingPanel).SetRootObjActive(true);
            CheckAndAddComp<ShenShiKuangMai>(m_ShenShiKuangMaiPanel).SetRootObjActive(false);

        }
        else if (vObj.transform == m_QianFaMoKuBtn)
        {
            UIManager.AddCacheUIInfo(4);
            m_QianFaMoKuPanel.SetActive(true);
            SetRightBtnTrue(m_QianFaMoKuBtn);

            // Opening this tab also calls ShowModel on the QianFaMoKu component.
            CheckAndAddComp<QianFaMoKu>(m_QianFaMoKuPanel).ShowModel();

            CheckAndAddComp<YiLuoZhanJingUILogic>(m_YiLuoZhanJingPanel).SetRootObjActive(false);
            CheckAndAddComp<ShenShiKuangMai>(m_ShenShiKuangMaiPanel).SetRootObjActive(false);
        }
        else if (vObj.transform == m_ShenShiKuangMaiBtn)
        {
            UIManager.AddCacheUIInfo(5);
            m_ShenShiKuangMaiPanel.SetActive(true);
            SetRightBtnTrue(m_ShenShiKuangMaiBtn);

            CheckAndAddComp<YiLuoZhanJingUILogic>(m_YiLuoZhanJingPanel).SetRootObjActive(false);
            CheckAndAddComp<ShenShiKuangMai>(m_ShenShiKuangMaiPanel).SetRootObjActive(true);
        }
    }
    #endregion

    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Closes the whole window registered under EUIID.UI_World_ServerUI.
        UIManager.CloseUI((int)EUIID.UI_World_ServerUI);
    }

    public static void OnOpenUI(bool bSucc, object[] param)
    {
        // param[0] must be a boxed int. The event reaches SwitchTab only while this component has
        // the handler registered.
        CEventManager.Instance.FireEvent(EEventType.SwitchRadioTab, (int)param[0]);
    }

    public override void Dispose()
    {
        // Unregisters the SwitchRadioTab handler before the references are cleared.
        OnDisable();
        m_WorldServerPanel = null;

        m_MaiMoDaoPanel = null;

        m_NoticePanel = null;

        m_QianFaMoKuPanel = null;

        m_YiLuoZhanJingPanel = null;

        m_ShenShiKuangMaiPanel = null;

        m_WorldBtn = null;
        m_MaiMoDaoBtn = null;
        m_NoticeBtn = null;
        m_QianFaMoKuBtn = null;
        m_YiLuoZhanJingBtn = null;

        m_ShenShiKuangMaiBtn = null;
    }
}
