/*
 * Switches the pet window between its train, illusion and ShengLing tabs, each with its own panel
 * logic component, tab button pair and red point. Awake reads the cached UI value before binding.
 * A non-negative value goes through SwitchTab, which stores the value again and picks the tab from
 * its last decimal digit, while InitPanel does the hiding, highlighting and show/hide calls for
 * one tab. Requests from other screens reach the same path as encoded SwitchTab values. ShengLing
 * step events are held in m_CacheEvent until the ShengLing tab is next opened, when the matching
 * end event fires.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games.LogicObj;
using Games.Item;
using Games.Pet;
using ixlavo.hotfix;

public class PetTabCtrlLogic : ComponentBase
{
    public PetData PetData
    {
        get { return GameManager.gameManager.PlayerDataPool.PetData; }
    }

    /// <summary>
    /// Values 1 to 3 equal the last digit that SwitchTab extracts from a cached value.
    /// </summary>
    public enum PetTabType
    {
        TrainTab = 1,
        IllusionTab,
        ShengLing
    }

    GameObject PetTrainPanel;
    GameObject PetIllusionPanel;
    GameObject PetShengLingPanel;
    Transform TrainTab;
    Transform IllusionTab;
    Transform ShengLingTab;
    GameObject TrainRedPoint;
    GameObject IllusionRedPoint;
    GameObject m_ShengLingRedPoint;
    GameObject m_PetUIBg1;
    GameObject m_PetUIBg2;

    AttributeList m_attrlist;
    PetTrainUILogic PetTrain;
    PetIllusionUILogic PetIllusion;
    PetShengLingUILogic PetShengLing;

    /// <summary>
    /// Type 1 is a QiLing step, 2 a SanSheng step and 3 a Jie step. Param is set only for type 3.
    /// </summary>
    class ShengLingEvent
    {
        public int Type { get; set; }
        public int Param { get; set; }
    }

    /// <summary>
    /// Replaced by each step event and never cleared, so every later switch to the ShengLing tab
    /// fires the same end event again.
    /// </summary>
    ShengLingEvent m_CacheEvent = null;


    public override void Awake()
    {
        // The cache is read before OnEnable binds the panels. A negative value falls back to the
        // train tab.
        int nDef = UIManager.GetCacheUIInfo();

        PetTrainPanel = null;
        PetIllusionPanel = null;
        PetShengLingPanel = null;
        TrainTab = null;
        IllusionTab = null;
        ShengLingTab = null;
        
        TrainRedPoint = null;
        IllusionRedPoint = null;

        m_ShengLingRedPoint = null;
        OnEnable();
        if (nDef >= 0)
        {
            SwitchTab(nDef);
        }
        else
        {
            InitPanel(TrainTab.gameObject);
        }
    }

    private void InitFunctionOpen()
    {
        // Hands the three tab roots, found by fixed paths, to a FunctionOpen component and runs
        // its check immediately.
        var func = CheckAndAddComp<FunctionOpen>(rootObj);
        func.m_HideObjList = new List<GameObject>();
        func.m_HideObjList.Add(rootTransform.Find("RightPanel/RightTabBtns/TrainTab").gameObject);
        func.m_HideObjList.Add(rootTransform.Find("RightPanel/RightTabBtns/IllusionTab").gameObject);
        func.m_HideObjList.Add(rootTransform.Find("RightPanel/RightTabBtns/ShengLingTab").gameObject);
        func.CheckFunctionOpen();
    }

    public override void Dispose()
    {
        // 按钮
        for (int i = 0; i < 4; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }
        OnDisable();

        PetTrainPanel = null;
        PetIllusionPanel = null;
        PetShengLingPanel = null;
        TrainTab = null;
        IllusionTab = null;
        ShengLingTab = null;
        TrainRedPoint = null;
        IllusionRedPoint = null;
        m_ShengLingRedPoint = null;
        m_PetUIBg1 = null;
        m_PetUIBg2 = null;
        m_attrlist = null;

        PetShengLing = null;
        PetIllusion = null;
        PetTrain = null;
    }

    void OnEnable()
    {
        this.InitBind();
        // Red points are computed once on enable, then again on each pet level-up or illusion bag
        // update.
        UpdatePetRedPoint();
        CEventManager.Instance.RegisterEvent(EEventType.PetLevelUp, new MyEventHandler(UpdatePetRedPoint));
        CEventManager.Instance.RegisterEvent(EEventType.OnIllusionBagUpdate, new MyEventHandler(UpdatePetRedPoint));
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnPetTabSwitch, SwitchTab);

        CEventManager.Instance.RegisterEvent(EEventType.OnPetUIGotoSkillTab, GotoPetSkill);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnPetUIGotoSoulTab, GotoPetSoul);

        CEventManager.Instance.RegisterEvent(EEventType.OnShengLingQiLingQH, QiLingQH_Step_0);
        CEventManager.Instance.RegisterEvent(EEventType.OnShengLingSanShengQH, SanShengQH_Step_0);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnShengLingJieQH, ShengLingJie_Step_0);

    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.PetLevelUp, new MyEventHandler(UpdatePetRedPoint));
        CEventManager.Instance.UnRegisterEvent(EEventType.OnIllusionBagUpdate, new MyEventHandler(UpdatePetRedPoint));
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnPetTabSwitch, SwitchTab);

        CEventManager.Instance.UnRegisterEvent(EEventType.OnPetUIGotoSkillTab, GotoPetSkill);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnPetUIGotoSoulTab, GotoPetSoul);

        CEventManager.Instance.UnRegisterEvent(EEventType.OnShengLingQiLingQH, QiLingQH_Step_0);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnShengLingSanShengQH, SanShengQH_Step_0);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnShengLingJieQH, ShengLingJie_Step_0);

        // Resets this honor flag every time the window's events are unregistered.
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = false;
    }

    void InitBind()
    {
        // AttributeList slots 0 to 2 are the panels, 3 to 5 the tab roots, 6 to 8 their red
        // points, and 9 and 10 the two backgrounds.
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        PetTrainPanel = m_attrlist.m_lstGameObj[0];
        PetIllusionPanel = m_attrlist.m_lstGameObj[1];
        PetShengLingPanel = m_attrlist.m_lstGameObj[2];
        TrainTab = m_attrlist.m_lstGameObj[3].transform;
        IllusionTab = m_attrlist.m_lstGameObj[4].transform;
        ShengLingTab = m_attrlist.m_lstGameObj[5].transform;
        TrainRedPoint = m_attrlist.m_lstGameObj[6];
        IllusionRedPoint = m_attrlist.m_lstGameObj[7];
        m_ShengLingRedPoint = m_attrlist.m_lstGameObj[8];
        m_PetUIBg1 = m_attrlist.m_lstGameObj[9];
        m_PetUIBg2 = m_attrlist.m_lstGameObj[10];

        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClosePetUIBtnClick));

        // All three tab buttons share one handler, which picks the tab from the clicked button's
        // parent.
        UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[3].gameObject).onClick = OnTabBtnClick;

        PetTrain = CheckAndAddComp<PetTrainUILogic>(PetTrainPanel, true);
        PetIllusion = CheckAndAddComp<PetIllusionUILogic>(PetIllusionPanel, true);
        PetShengLing = CheckAndAddComp<PetShengLingUILogic>(PetShengLingPanel, true);
        InitFunctionOpen();
    }

    public void OnTabBtnClick(GameObject go)
    {
        InitPanel(go.transform.parent.gameObject);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// Hides every panel and resets every tab to its inactive look before highlighting the chosen
    /// tab. A transform matching no tab leaves all panels hidden.
    /// </summary>
    void InitPanel(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        SetAllMainPanelFalse();
        SetAllTabBtnTrue();
        Transform trans = go.transform;
        SetTabBtnActiveFalse(trans);
        if (trans == TrainTab)
        {
            SetPanel(PetTrainPanel, true);
            SetPetUIBg1();
            PetIllusion.OnHide();
            PetTrain.OnShow();
        }
        else if (trans == IllusionTab)
        {
            SetPanel(PetIllusionPanel, true);
            SetPetUIBg1();
            PetTrain.OnHide();
            PetIllusion.OnShow();
        }
        else if (trans == ShengLingTab)
        {
            SetPanel(PetShengLingPanel, true);
            // A recorded ShengLing step becomes its end event once the panel is active. Type 3
            // also passes the stored index.
            if (m_CacheEvent != null)
            {
                switch (m_CacheEvent.Type)
                {
                    case 1:
                        CEventManager.Instance.FireEvent(EEventType.OnShengLingQiLingQH_End);
                        break;
                    case 2:
                        CEventManager.Instance.FireEvent(EEventType.OnShengLingSanShengQH_End);
                        break;
                    case 3:
                        CEventManager.Instance.FireEvent(EEventType.OnShengLingJieQH_End, m_CacheEvent.Param);
                        break;
                    default:
                        break;
                }
            }
            PetTrain.OnHide();
            PetIllusion.OnHide();
            PetShengLing.SetRootObjActive(true);
            SetPetUIBg2();
            // Only this branch writes the cache here, storing 3 so the window reopens on
            // ShengLing.
            UIManager.AddCacheUIInfo((int)PetTabType.ShengLing);
        }
    }

    void SetPetUIBg1()
    {
        m_PetUIBg1.SetActive(true);
        m_PetUIBg2.SetActive(false);
    }
    void SetPetUIBg2()
    {
        m_PetUIBg1.SetActive(false);
        m_PetUIBg2.SetActive(true);
    }
    void SetAllMainPanelFalse()
    {
        PetTrainPanel.SetActive(false);
        PetIllusionPanel.SetActive(false);
        PetShengLingPanel.SetActive(false);
    }
    void SetPanel(GameObject go, bool b)
    {
        if (go == null)
        {
            return;
        }
        go.SetActive(b);
    }
    void SetAllTabBtnTrue()
    {
        if (TrainTab != null)
        {
            TrainTab.Find("InactiveBtn").gameObject.SetActive(true);
            TrainTab.Find("ActivityBtn").gameObject.SetActive(false);
        }
        if (IllusionTab != null)
        {
            IllusionTab.Find("InactiveBtn").gameObject.SetActive(true);
            IllusionTab.Find("ActivityBtn").gameObject.SetActive(false);
        }
        if (ShengLingTab != null)
        {
            ShengLingTab.Find("InactiveBtn").gameObject.SetActive(true);
            ShengLingTab.Find("ActivityBtn").gameObject.SetActive(false);
        }
    }
    void SetTabBtnActiveFalse(Transform trans)
    {
        trans.Find("InactiveBtn").gameObject.SetActive(false);
        trans.Find("ActivityBtn").gameObject.SetActive(true);
    }

    public void OnClosePetUIBtnClick()
    {
        CEventManager.Instance.FireEvent(EEventType.OnWingPanelClose);
        UIManager.CloseUI(UIInfo.PetUI);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
    }

    void UpdatePetRedPoint()
    {
        // The train tab's red point also covers soul stones of type 1, the list shown by
        // PetSoulStoneUILogic for that type.
        TrainRedPoint.SetActive(PetData.CanShowTrainRedPoint() || GameManager.gameManager.PlayerDataPool.PetSoulStoneData.CanShowRedPoint(1));
        IllusionRedPoint.SetActive(PetData.CanUnlockAnyPetMount());
        m_ShengLingRedPoint.SetActive(PetData.CheckShengLingRedPoint());
    }

    void SwitchTab(int nTableId)
    {
        // The full value is stored before reduction. For example, 10231 is cached, and 10231 % 10
        // = 1 opens the train tab.
        UIManager.AddCacheUIInfo(nTableId);
        int nTabId = nTableId % 10;
        switch ((PetTabType)nTabId)
        {
            case PetTabType.TrainTab:
                this.InitPanel(TrainTab.gameObject);
                break;
            case PetTabType.IllusionTab:
                this.InitPanel(IllusionTab.gameObject);
                break;
            case PetTabType.ShengLing:
                this.InitPanel(ShengLingTab.gameObject);
                break;
            default:
                this.InitPanel(TrainTab.gameObject);
                break;
        }
    }

    void GotoPetSoul(int nId)
    {
        // nId 23 gives 10000 + 230 + 1 = 10231, the same shape PetSoulStoneUILogic caches, and it
        // reduces to the train tab.
        SwitchTab((int)PetTabType.TrainTab * 10000 + (nId > 0 ? nId : 0) * 10 + 1);
    }

    void GotoPetSkill()
    {
        // 20001 % 10 is 1, so this value selects the train tab.
        SwitchTab((int)PetTabType.IllusionTab * 10000 + 1);
    }

    void GotoPetShengLing()
    {
        // 30003 % 10 is 3, which selects the ShengLing tab.
        SwitchTab((int)PetTabType.ShengLing * 10000 + 3);
    }

    public static void ItemButtonOnClick(bool bSuccess, object[] param)
    {
        // Both params are unboxed as int, so fewer than two elements or non-int values throw
        // before the event fires.
        CEventManager.Instance.FireEvent<int, int>(EEventType.OnPetOpen, (int)param[0], (int)param[1]);
    }

    public static void ClearUICache(bool bSuccess, object[] param)
    {
        // Ignores both arguments and clears every cached UI value.
        UIManager.ClearAllCacheUI();
    }

    /// <summary>
    /// The step handlers only record the request. Firing waits for InitPanel's ShengLing branch.
    /// </summary>
    private void QiLingQH_Step_0()
    {
        m_CacheEvent = new ShengLingEvent();
        m_CacheEvent.Type = 1;
    }
    private void SanShengQH_Step_0()
    {
        m_CacheEvent = new ShengLingEvent();
        m_CacheEvent.Type = 2;
    }
    private void ShengLingJie_Step_0(int nIndex)
    {
        m_CacheEvent = new ShengLingEvent();
        m_CacheEvent.Type = 3;
        m_CacheEvent.Param = nIndex;
    }
}
