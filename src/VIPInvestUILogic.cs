/*
 * Controls the VIP invest panel. Awake binds widgets, builds the list through InitPanel and
 * subscribes to dialog enable and disable events; while this dialog is enabled it listens for the
 * buy and claim events. A buy event rebuilds the whole panel, while a claim event refreshes only
 * the remaining-days label and each row's status. Dispose removes every subscription made in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class VIPInvestUILogic : ComponentBase
{
    public GameObject m_KaiTongBtn;
    public GameObject m_DoneBtn;
    public UILabel m_ResidueInvestDays;

    public UIScrollView m_GiftScrollView;
    public UIGrid m_GiftGrid;
    public GameObject m_VIPInvestItemObj;

    private VIPInvestData m_VIPInvestData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.VIPInvestData;
        }
    }

    public override void Awake()
    {
        List<GameObject> vObjList = GetAttrList().m_lstGameObj;
        m_KaiTongBtn = vObjList[0];
        m_DoneBtn = vObjList[1];
        m_ResidueInvestDays = vObjList[2].GetComponent<UILabel>();
        m_GiftScrollView = vObjList[3].GetComponent<UIScrollView>();
        m_GiftGrid = vObjList[4].GetComponent<UIGrid>();
        m_VIPInvestItemObj = vObjList[5];

        UIEventListener.Get(m_KaiTongBtn).onClick = KaiTongBtnOnClick;

        InitPanel();
        // Called directly so the buy and claim listeners are live from the first build, not only
        // after a later UIDlg_OnEnable.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIDlg_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIDlg_OnDisable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        // Any name IsEqualObjName rejects is ignored, so only a matching dialog adds or removes
        // the listeners.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.Event_VIPInvestBuy, UpdateVIPInvestByBuy);
        CEventManager.Instance.RegisterEvent(EEventType.Event_VIPInvestGet, UpdateVIPInvestByGet);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_VIPInvestBuy, UpdateVIPInvestByBuy);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_VIPInvestGet, UpdateVIPInvestByGet);
    }

    /// <summary>
    /// 根据是否已经激活了进行相应的界面设置
    /// </summary>
    private void InitPanel()
    {
        // An active investment shows the done button, the remaining days and the open list
        // scrolled to today; with zero days left the open button returns, matching the purchase
        // condition in KaiTongBtnOnClick.
        if (m_VIPInvestData.IsHaveVIPInvest())
        {
            m_KaiTongBtn.SetActive(false);
            m_DoneBtn.SetActive(true);
            m_ResidueInvestDays.text = m_VIPInvestData.ResidueInvestDays + StrDictionary.GetSimpleString(1662467);
            UpdateOpenList();
            MoveScrollView();
            if (m_VIPInvestData.ResidueInvestDays == 0)
            {
                m_KaiTongBtn.SetActive(true);
                m_DoneBtn.SetActive(false);
            }
        }
        else
        {
            m_KaiTongBtn.SetActive(true);
            m_DoneBtn.SetActive(false);
            m_ResidueInvestDays.text = StrDictionary.GetSimpleString(1662466);
            UpdateNoOpenList();
        }
    }

    private void MoveScrollView()
    {
        int curDayTags = m_VIPInvestData.GetDayTags();
        // The list is taken as seven rows and leftHeight counts rows from today to the end. With
        // 100-unit cells and a 300-unit panel: today 5 leaves 200, which fits, but rows 0 to 5
        // need 600, so the view springs to 700 - 300 + clip softness; today 1 leaves 600, which
        // does not fit, so the grid moves up 100 and clipOffset becomes 5 - 100 = -95, bringing
        // today's row to the top. When both parts fit, the list resets to its start.
        float leftHeight = 7 - curDayTags;
        UIPanel scrollPanel = m_GiftScrollView.GetComponent<UIPanel>();
        if (leftHeight * m_GiftGrid.cellHeight < scrollPanel.height)
        {
            if ((curDayTags + 1) * m_GiftGrid.cellHeight < scrollPanel.height)
            {
                m_GiftGrid.Reposition();
                m_GiftScrollView.ResetPosition();
            }
            else
            {
                float pulleyHeight = 7 * m_GiftGrid.cellHeight - scrollPanel.height + scrollPanel.clipSoftness.y;
                SpringPanel.Begin(m_GiftScrollView.gameObject, new Vector3(0, pulleyHeight, 0), 1000f);
            }
        }
        else
        {
            m_GiftScrollView.transform.localPosition = new Vector3(0, curDayTags * m_GiftGrid.cellHeight, 0);
            scrollPanel.clipOffset = new Vector2(0, 5f - curDayTags * m_GiftGrid.cellHeight);
        }
    }

    private void UpdateVIPInvestByBuy()
    {
        InitPanel();
    }

    private void UpdateVIPInvestByGet()
    {
        // Only the label and each existing row's status change; row count and gift icons stay as
        // built.
        m_ResidueInvestDays.text = m_VIPInvestData.ResidueInvestDays + StrDictionary.GetSimpleString(1662467);
        for (int i = 0; i < m_GiftGrid.transform.childCount; ++ i )
        {
            VIPInvestGiftItem cGiftItem = this.CheckAndAddComp<VIPInvestGiftItem>(m_GiftGrid.transform.GetChild(i).gameObject, true);
            cGiftItem.UpdateByGCMsg();
        }
    }

    public void UpdateOpenList()
    {
        List<Tab_VIPInvestReward> vOpenVIPInvestList = m_VIPInvestData.GetCurGiftList();
        // A null or empty list keeps the current rows; otherwise every row is destroyed and one is
        // created per entry, its list position becoming the row's day index.
        if (vOpenVIPInvestList != null && vOpenVIPInvestList.Count > 0)
        {
            NGUITools.DestroyChildren(m_GiftGrid.transform);
            for (int i = 0; i < vOpenVIPInvestList.Count; ++ i)
            {
                GameObject newVIPItemObj = NGUITools.AddChild(m_GiftGrid.gameObject, m_VIPInvestItemObj);
                VIPInvestGiftItem cItem = this.CheckAndAddComp<VIPInvestGiftItem>(newVIPItemObj, true);
                cItem.InitOpenState(vOpenVIPInvestList[i], i);
            }
            m_GiftGrid.Reposition();
            m_GiftScrollView.ResetPosition();
        }
    }

    public void UpdateNoOpenList()
    {
        List<Tab_VIPInvestReward> vNoOpenVIPInvestList = m_VIPInvestData.GetNoOpenGiftList();
        // Same rebuild as UpdateOpenList, with rows set up by InitNoOpenState.
        if (vNoOpenVIPInvestList != null && vNoOpenVIPInvestList.Count > 0)
        {
            NGUITools.DestroyChildren(m_GiftGrid.transform);
            for (int i = 0; i < vNoOpenVIPInvestList.Count; ++i)
            {
                GameObject newVIPItemObj = NGUITools.AddChild(m_GiftGrid.gameObject, m_VIPInvestItemObj);
                VIPInvestGiftItem cItem = this.CheckAndAddComp<VIPInvestGiftItem>(newVIPItemObj, true);
                cItem.InitNoOpenState(vNoOpenVIPInvestList[i], i);
            }
            m_GiftGrid.Reposition();
            m_GiftScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 开通按钮点击
    /// </summary>
    /// <param name="vObj"></param>
    public void KaiTongBtnOnClick(GameObject vObj)
    {
        // Purchase is allowed with no investment or with zero days left. It needs VipLvl at least
        // 4 and GetMoney_YuanBao() at least 300; a short balance opens VipChongZhiDlg instead, a
        // low VIP level shows a tip, and the panel is rebuilt only when Event_VIPInvestBuy
        // arrives.
        if (!m_VIPInvestData.IsHaveVIPInvest() || m_VIPInvestData.ResidueInvestDays == 0)
        {
            if (GameManager.gameManager.PlayerDataPool.VipLvl >= 4)
            {
                if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() >= 300)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_VIPInvest_Ask cMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_VIPInvest_Ask();
                    cMsg.OptType = 0;
                    cMsg.VIPInvestType = 0;
                    NetworkSystem.Instance.SendMessage(cMsg);
                }
                else
                {
                    UIManager.ShowUI(UIInfo.VipChongZhiDlg);
                }
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662468));
            }
        }
    }


    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    public void CloseUIBtnOnClick()
    {
    }

	public override void Dispose()
	{
        // Passing the root name removes the buy and claim listeners even without a prior disable
        // event, then the two dialog listeners added in Awake are dropped.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIDlg_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIDlg_OnDisable, HandleOnDisable);
    }
}
