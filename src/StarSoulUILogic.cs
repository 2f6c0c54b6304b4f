/*
 * Runs a star soul window with three tabs (attributes, level-up and fei sheng), each backed by a
 * panel and a child logic component. Awake calls OnEnable to bind the AttributeList slots, set up
 * function gating, refresh red points and subscribe to events, then picks a tab from cached UI
 * info or falls back to attributes. Every tab change ends in InitPanel, which clears all tabs and
 * panels before turning one on. The static entry points fire events that come back into SwitchTab,
 * where the last decimal digit of an id picks the tab. Dispose unsubscribes, unbinds the buttons
 * and drops the references.
 */
using System;
using UnityEngine;


public class StarSoulUILogic : ComponentBase
{

    public enum StarSoulTabType
    {
        /// <summary>
        /// LevelUp and FeiSheng follow as 2 and 3; these values must match the last digit that
        /// SwitchTab reads.
        /// </summary>
        Attr = 1, //属性
        LevelUp, //强化
        FeiSheng, //飞升
    }

    /// <summary>
    /// 星魂属性与升级丹升级
    /// </summary>
    private GameObject m_StarSoulAttrPanel;
    private GameObject m_StarSoulLevelUpPanel;
    private Transform m_StarSoulAttrTabBtn;
    private Transform m_StarSoulLevelUpTabBtn;
    private AttributeList m_attrlst;

    //飞升
    private GameObject m_StarSoulFeiShengPanel;
    private Transform m_StarSoulFeiShengTabBtn;

    private StarSoulAttrUILogic vAttr;
    private StarSoulLevelUpLogic vLevel;
    private StarSoulFeiShengUILogic vFeiSheng;

    #region UI Part

    // 每次UI界面被调用，都会执行这个方法
    public override void Awake()
	{
        // A negative value means nothing is cached; otherwise the cached id goes through
        // SwitchTab.
        int nCache = UIManager.GetCacheUIInfo();
        // OnEnable must run before any tab switch, since InitBind fills the panel and button
        // fields that InitPanel reads.
        OnEnable();
        if (nCache >= 0)
        {
            SwitchTab(nCache);
        }
        else
        {
            //默认属性界面
            InitPanel(m_StarSoulAttrTabBtn.gameObject);
        }
	}

    public override void Dispose()
    {
        OnDisable();

        // Covers button slots 0 to 3: the three tab buttons and the close button bound in
        // InitBind.
        for (int i = 0; i < 4; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlst.m_lstUIButton[i]);
        }

        m_StarSoulAttrPanel = null;
        m_StarSoulLevelUpPanel = null;
        m_StarSoulAttrTabBtn = null;
        m_StarSoulLevelUpTabBtn = null;
        m_attrlst = null;

        m_StarSoulFeiShengPanel = null;
        m_StarSoulFeiShengTabBtn = null;
    }

    
    private StarSoulData StarSoulData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.StarSoulData;
        }
    }
    
    void OnEnable ()
    {
        InitBind();

        InitFunctionOpen();

        UpdateRedPoint();

        // Each handler registered here is unregistered with the same signature in OnDisable, so
        // the two lists must stay in step.
        CEventManager.Instance.RegisterEvent<int>(EEventType.StarSoul, SwitchTab);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.MirageLand, OnItemButtonClick);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ViewPetSoulPanel, OnShowPetSoulPanel);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateNotice, UpdateRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateSpecialUp, UpdateRedPoint);
	}

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.StarSoul,SwitchTab);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.MirageLand, OnItemButtonClick);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ViewPetSoulPanel, OnShowPetSoulPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateNotice, UpdateRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateSpecialUp, UpdateRedPoint);

        // Clears this HonorData flag whenever the window is disabled.
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = false;
    }

    //初始化绑定
    void InitBind ()
    {
        // The slot order is fixed: objects 0 and 1 are the attribute and level-up panels, 2 and 3
        // their tab buttons, 4 the fei sheng panel and 5 its tab button.
        m_attrlst = rootTransform.GetComponent<AttributeList>();
        m_StarSoulAttrPanel = m_attrlst.m_lstGameObj[0];
        m_StarSoulLevelUpPanel = m_attrlst.m_lstGameObj[1];

        m_StarSoulAttrTabBtn = m_attrlst.m_lstGameObj[2].transform;
        m_StarSoulLevelUpTabBtn = m_attrlst.m_lstGameObj[3].transform;

        m_StarSoulFeiShengPanel = m_attrlst.m_lstGameObj[4];
        m_StarSoulFeiShengTabBtn = m_attrlst.m_lstGameObj[5].transform;

        // These logic components are the ones InitPanel shows and hides.
        vAttr = this.CheckAndAddComp<StarSoulAttrUILogic>(m_StarSoulAttrPanel);
        vLevel = this.CheckAndAddComp<StarSoulLevelUpLogic>(m_StarSoulLevelUpPanel);
        vFeiSheng = this.CheckAndAddComp<StarSoulFeiShengUILogic>(m_StarSoulFeiShengPanel);

        // The clicked object's parent is what InitPanel compares, so each button must sit directly
        // under its tab transform.
        UIEventListener.Get(m_attrlst.m_lstUIButton[0].gameObject).onClick = OnStarSoulTabClick;
        UIEventListener.Get(m_attrlst.m_lstUIButton[1].gameObject).onClick = OnStarSoulTabClick;
        UIEventListener.Get(m_attrlst.m_lstUIButton[3].gameObject).onClick = OnStarSoulTabClick;

        // Slot 2 is the close button, wired through EventDelegate rather than UIEventListener.
        m_attrlst.m_lstUIButton[2].onClick.Add(new EventDelegate(OnCloseBtnClick));
    }

    //初始化
    void InitFunctionOpen()
    {
        FunctionOpen funcOpen = this.CheckAndAddComp<FunctionOpen>(rootObj);
        // A fresh list each time, so repeated enables do not stack entries.
        funcOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        funcOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/StarAttrTabBtn").gameObject);
        funcOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/LevelUpTabBtn").gameObject);
        funcOpen.m_HideObjList.Add(rootTransform.Find("RightTabBtns/FeiShengTabBtn").gameObject);
        funcOpen.CheckFunctionOpen();
    }

    public void OnStarSoulTabClick(GameObject go)
    {
        // If the parent matches no tab, InitPanel leaves every tab and panel cleared.
        InitPanel(go.transform.parent.gameObject);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    //初始化界面
    void InitPanel(GameObject go)
    {
        // Clearing first means at most one tab and one panel end up active.
        ClearTab();
        ClearMainPanel();

        if (go == m_StarSoulAttrTabBtn.gameObject) //属性
        {
            SetTabBtn(m_StarSoulAttrTabBtn, true);
            m_StarSoulAttrPanel.SetActive(true);


            vFeiSheng.OnHide();
            vLevel.OnHide();
            vAttr.OnShow();

        }
        else if (go == m_StarSoulLevelUpTabBtn.gameObject) //等级
        {
            // Only the level-up tab gets SetInfo, and it runs before its panel is activated.
            vLevel.SetInfo();
            SetTabBtn(m_StarSoulLevelUpTabBtn, true);
            m_StarSoulLevelUpPanel.SetActive(true);

            vLevel.OnShow();
            vAttr.OnHide();
            vFeiSheng.OnHide();
        }
        else if (go == m_StarSoulFeiShengTabBtn.gameObject)
        {
            SetTabBtn(m_StarSoulFeiShengTabBtn, true);
            m_StarSoulFeiShengPanel.SetActive(true);

            vAttr.OnHide();
            vLevel.OnHide();
            vFeiSheng.OnShow();
        }
    }

    void ClearTab()
    {
        SetTabBtn(m_StarSoulAttrTabBtn, false);
        SetTabBtn(m_StarSoulLevelUpTabBtn, false);
        SetTabBtn(m_StarSoulFeiShengTabBtn, false);
    }

    void ClearMainPanel()
    {
        m_StarSoulAttrPanel.SetActive(false);
        m_StarSoulLevelUpPanel.SetActive(false);
        m_StarSoulFeiShengPanel.SetActive(false);
    }

    void SetTabBtn(Transform trans, bool nActive)
    {
        Transform btnTarget = null;
        // Either child may be missing; a missing one is skipped, and the other is set to the
        // opposite state.
        btnTarget = trans.Find("InactiveBtn");
        if (btnTarget != null)
            btnTarget.gameObject.SetActive(!nActive);
        btnTarget = trans.Find("ActivityBtn");
        if (btnTarget != null)
            btnTarget.gameObject.SetActive(nActive);
    }

    //关闭按钮点击触发
    public void OnCloseBtnClick()
    {
        CEventManager.Instance.FireEvent(EEventType.StarSoulClosed);
        UIManager.CloseUI(EUIID.HotFixStarSoul, true);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
    }
    #endregion

    #region 逻辑相关
    /// <summary>
    /// 供外部接口调用
    /// </summary>
    /// <param name="nTableId"></param>
    void SwitchTab(int nTableId)
    {
        // The full id is cached before reduction, so Awake can restore the same tab when the
        // window reopens.
        UIManager.AddCacheUIInfo(nTableId);
        // For example, 10051 % 10 gives 1, the attribute tab. Results of 0, 4 to 9 or a negative
        // remainder (C# keeps the sign, so -3 stays -3) fall to default.
        nTableId = nTableId % 10;

        switch ((StarSoulTabType)nTableId)
        {
            case StarSoulTabType.Attr:
                goto default;
            case StarSoulTabType.LevelUp:
                InitPanel(m_StarSoulLevelUpTabBtn.gameObject);
                break;
            case StarSoulTabType.FeiSheng:
                InitPanel(m_StarSoulFeiShengTabBtn.gameObject);
                break;
            default:
                InitPanel(m_StarSoulAttrTabBtn.gameObject);
                break;
        }
    }

    void OnItemButtonClick(int nTabId, int nIndex)
    {
        // A negative index is clamped to 0. For example, tab 2 with index 3 gives 32, which
        // reduces to 2, the level-up tab.
        nIndex = Mathf.Max(0, nIndex);
        SwitchTab(nIndex * 10 + nTabId);
    }

    void OnShowPetSoulPanel(int nId)
    {
        // For any non-negative nId the id ends in 1, so this always opens the attribute tab. For
        // example, nId 5 gives 10051.
        SwitchTab(10000 + nId * 10 + 1);
    }

    //刷新红点
    void UpdateRedPoint()
    {
        // Each red point is updated only if the tab has a RedPoint child.
        Transform redPoint = m_StarSoulLevelUpTabBtn.Find("RedPoint");
        if (redPoint != null)
        {
            redPoint.gameObject.SetActive(StarSoulData.CanShowLevelRedPoint());
        }

        redPoint = m_StarSoulAttrTabBtn.Find("RedPoint");
        if (redPoint != null)
        {
            // The attribute tab's red point combines the soul stone check with the activity key
            // list.
            redPoint.gameObject.SetActive(GameManager.gameManager.PlayerDataPool.PetSoulStoneData.CanShowRedPoint(GeneralEffectType.IntegralStrong) || GameManager.gameManager.UpAndRedPointManager.UpAndRedPointList.Contains(EActivityKey.GameActivityType));
        }

        redPoint = m_StarSoulFeiShengTabBtn.Find("RedPoint");
        if (redPoint != null)
        {
            redPoint.gameObject.SetActive(StarSoulData.CanShowFlyRedPoint());
        }

    }

    //供DataDefine调用
    public static void ItemButtonOnClick(bool bSuccess, object[] param)
    {
        // param[0] is the tab id and param[1] the index, matching OnItemButtonClick's order;
        // bSuccess is not read.
        CEventManager.Instance.FireEvent<int, int>(EEventType.MirageLand, (int)param[0], (int)param[1]);
    }

    public static void ShowPetSoulPanel(bool bSucc, object[] param)
    {
        // param[0] becomes the nId that OnShowPetSoulPanel folds into a SwitchTab id.
        CEventManager.Instance.FireEvent<int>(EEventType.ViewPetSoulPanel, (int)param[0]);
    }
    #endregion


}
