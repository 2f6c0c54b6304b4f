/*
 * Drives a settings window with a column of tab buttons on the left and one content panel per tab.
 * InitInspector pulls every widget from fixed AttributeList slots and attaches logic components to
 * the five content panels. Awake then binds the tab buttons by their child index and opens the
 * first tab. Each tab handler clears the highlight on every tab button, highlights the clicked one
 * and shows one content panel. While enabled, the window also listens for two events that jump
 * straight to the combat tab.
 */
using UnityEngine;
using ixlavo.hotfix;

public class GameSetUpLogic : ComponentBase
{
    #region 属性
    private Transform m_LeftBtns;
    private GameObject m_DisplaySetPanel;
    private GameObject m_BaseSetPanel;
    private GameObject m_CommonBtnPanel;
    private GameObject m_CombatSetPanel;
    private GameObject m_AccoutSetPanel;
    private GameObject m_VipSetPanel;
    private GameObject m_VipSetBtn;
    private GameObject m_UserCenterBtn;
    private UIScrollView m_CombatSrcollView;
    #endregion

    #region 加载
    /// <summary>
    /// The slot order is the contract with the prefab. Slot 0 is the tab column; slots 1, 2, 4, 5
    /// and 6 are content panels; slot 3 is the shared button panel; slot 8 is the combat scroll
    /// view; slot 9 is close; slot 10 is user center. Reordering the prefab list breaks these
    /// lookups.
    /// </summary>
    private void InitInspector()
    {
        var childs = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        m_LeftBtns = childs[0].transform;

        m_DisplaySetPanel = this.CheckAndAddComp<DisplaySetLogic>(childs[1], true).rootObj;
        m_BaseSetPanel = this.CheckAndAddComp<BaseSetLogic>(childs[2], true).rootObj;

        m_CommonBtnPanel = childs[3];

        m_CombatSetPanel = this.CheckAndAddComp<CombatSetLogic>(childs[4], true).rootObj;
        m_AccoutSetPanel = this.CheckAndAddComp<AccountSetLogic>(childs[5], true).rootObj;
        m_VipSetPanel = this.CheckAndAddComp<VipSetLogic>(childs[6], true).rootObj;

        m_VipSetBtn = childs[7];
        m_CombatSrcollView = childs[8].GetComponent<UIScrollView>();

        childs[9].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));

        m_UserCenterBtn = childs[10];
        // The user center button is shown and given a click handler only when the channel id
        // equals "1000". On any other channel it stays hidden and has no handler.
        if (ChanConnector.GetChannelId() == "1000" )
        {
            m_UserCenterBtn.SetActive(true);
            m_UserCenterBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(UserCenterBtnOnClick));
        }
        else
        {
            m_UserCenterBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Requires the user center button to have the same child layout as the tab buttons, because
    /// SetSelectTrue indexes child 0 and child 1. It moves the highlight but leaves the current
    /// content panel showing.
    /// </summary>
    private void UserCenterBtnOnClick()
    {
        SetSelectAllFalse();
        SetSelectTrue(m_UserCenterBtn);
        ChanConnector.ShowUserCenter();
    }


    public override void Awake()
    {
        InitInspector();
        // The guard means an empty tab column skips both the binding and the initial selection,
        // which would otherwise fail on GetChild(0).
        if (m_LeftBtns != null && m_LeftBtns.childCount > 0)
        {
            for (int i = 0; i < m_LeftBtns.childCount; i++)
            {
                var child = m_LeftBtns.GetChild(i).gameObject;
                // Handlers are bound by position: children 0 to 4 map to the display, base,
                // combat, account and VIP tabs. Any child past index 4 gets no handler.
                switch (i)
                {
                    case 0:
                        UIEventListener.Get(child).onClick = DisplaySetBtnOnClick;
                        break;
                    case 1:
                        UIEventListener.Get(child).onClick = BaseSetBtnOnClick;
                        break;
                    case 2:
                        UIEventListener.Get(child).onClick = CombatSetBtnOnClick;
                        break;
                    case 3:
                        UIEventListener.Get(child).onClick = AccoutSetBtnOnClick;
                        break;
                    case 4:
                        UIEventListener.Get(child).onClick = VipSetBtnOnClick;
                        break;
                }
            }
            // Opening the display tab at start leaves exactly one panel and one highlight visible.
            DisplaySetBtnOnClick(m_LeftBtns.GetChild(0).gameObject);
        }
    }
    #endregion

    private void OnEnable()
    {
        // Pairs with OnDisable, so the jump events reach this window only while it is active.
        CEventManager.Instance.RegisterEvent(EEventType.GotoCombatSetPanel, GotoCombatSetPanel);
        CEventManager.Instance.RegisterEvent(EEventType.GotoAutoSellSet, GotoAutoSellSet);
    }


    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.GotoCombatSetPanel, GotoCombatSetPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.GotoAutoSellSet, GotoAutoSellSet);
    }


    private void GotoCombatSetPanel()
    {
        // Both event handlers assume the combat tab button is child 2 of the tab column, matching
        // the binding in Awake.
        CombatSetBtnOnClick(m_LeftBtns.GetChild(2).gameObject);
    }

    private void GotoAutoSellSet()
    {
        CombatSetBtnOnClick(m_LeftBtns.GetChild(2).gameObject);
        // After the tab switch, NGUI's SpringPanel animates the combat scroll view toward the
        // local position (0,175,0) with strength 1000.
        SpringPanel.Begin(m_CombatSrcollView.gameObject, new Vector3(0,175,0), 1000);
    }


    /// <summary>
    /// Each tab button needs a selection marker at child 0 and a UILabel at child 1. This hides
    /// every marker and gives every label the unselected color.
    /// </summary>
    private void SetSelectAllFalse()
    {
        if (m_LeftBtns != null && m_LeftBtns.childCount > 0)
        {
            for (int i = 0; i < m_LeftBtns.childCount; i++)
            {
                m_LeftBtns.GetChild(i).GetChild(0).gameObject.SetActive(false);
                m_LeftBtns.GetChild(i).GetChild(1).GetComponent<UILabel>().color = Utils.GetColorByString("43596b");
            }
        }
    }

    /// <summary>
    /// Counterpart of SetSelectAllFalse. Callers clear all buttons first, so only this one stays
    /// highlighted.
    /// </summary>
    private void SetSelectTrue(GameObject vObj)
    {
        vObj.transform.GetChild(0).gameObject.SetActive(true);
        vObj.transform.GetChild(1).GetComponent<UILabel>().color = Utils.GetColorByString("1c2832");
    }

    /// <summary>
    /// The five tab handlers differ only in which content panel they activate. The shared button
    /// panel is visible only for the display and base tabs.
    /// </summary>
    public void DisplaySetBtnOnClick(GameObject vObj)
    {
        SetSelectAllFalse();
        SetSelectTrue(vObj);
        m_DisplaySetPanel.SetActive(true);
        m_CommonBtnPanel.SetActive(true);
        m_BaseSetPanel.SetActive(false);
        m_CombatSetPanel.SetActive(false);
        m_AccoutSetPanel.SetActive(false);
        m_VipSetPanel.SetActive(false);
    }



    public void BaseSetBtnOnClick(GameObject vObj)
    {
        SetSelectAllFalse();
        SetSelectTrue(vObj);
        m_DisplaySetPanel.SetActive(false);
        m_CommonBtnPanel.SetActive(true);
        m_BaseSetPanel.SetActive(true);
        m_CombatSetPanel.SetActive(false);
        m_AccoutSetPanel.SetActive(false);
        m_VipSetPanel.SetActive(false);
    }



    public void CombatSetBtnOnClick(GameObject vObj)
    {
        SetSelectAllFalse();
        SetSelectTrue(vObj);
        m_DisplaySetPanel.SetActive(false);
        m_CommonBtnPanel.SetActive(false);
        m_BaseSetPanel.SetActive(false);
        m_CombatSetPanel.SetActive(true);
        m_AccoutSetPanel.SetActive(false);
        m_VipSetPanel.SetActive(false);
    }


    public void AccoutSetBtnOnClick(GameObject vObj)
    {
        SetSelectAllFalse();
        SetSelectTrue(vObj);
        m_DisplaySetPanel.SetActive(false);
        m_CommonBtnPanel.SetActive(false);
        m_BaseSetPanel.SetActive(false);
        m_CombatSetPanel.SetActive(false);
        m_AccoutSetPanel.SetActive(true);
        m_VipSetPanel.SetActive(false);
    }


    public void VipSetBtnOnClick(GameObject vObj)
    {
        SetSelectAllFalse();
        SetSelectTrue(vObj);
        m_DisplaySetPanel.SetActive(false);
        m_CommonBtnPanel.SetActive(false);
        m_BaseSetPanel.SetActive(false);
        m_CombatSetPanel.SetActive(false);
        m_AccoutSetPanel.SetActive(false);
        m_VipSetPanel.SetActive(true);
    }

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);

        UIManager.CloseUI(73);
    }


}
