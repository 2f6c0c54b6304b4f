/*
 * Represents one first-level auction class row in the buy panel's category list and acts as an
 * expandable header. A click on an unselected row clears every cached search filter, makes this
 * class the cached first item and asks listeners to load its second-level types. A click on the
 * selected row raises WantBuyFirstType_OnSelect with the row index and collapses the row.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class NewFirstTypeItem : ComponentBase
{
    private UILabel m_TypeName;
    private GameObject m_Arrow;
    /// <summary>
    /// Tracks whether the row is expanded; this decides which of the two click paths runs.
    /// </summary>
    private bool m_bSelect;
    private Tab_AuctionClass m_FirstTypeItem;

    public int Index
    {
        set;
        get;
    }

    public Tab_AuctionClass FirstItem
    {
        get { return m_FirstTypeItem; }
    }

    #region BaseMethod
    /// <summary>
    /// Clearing onClick before adding means that repeated calls from InitFirstType still leave a
    /// single handler.
    /// </summary>
    void InitInspector()
    {
        AttributeList att = rootObj.GetComponent<AttributeList>();
        List<GameObject> gameObjects = att.m_lstGameObj;
        m_TypeName = gameObjects[0].GetComponent<UILabel>();
        m_Arrow = gameObjects[1];
        UIButton mFirstTypeItemBtn = att.m_lstUIButton[0];

        EventDelegate itemBtnDelegate = new EventDelegate(FirstTypeItemButtonOnclick);
        mFirstTypeItemBtn.onClick.Clear();
        mFirstTypeItemBtn.onClick.Add(itemBtnDelegate);
    }

    public void InitFirstType(Tab_AuctionClass vTab, int nIndex)
    {
        InitInspector();

        m_bSelect = false;
        Index = nIndex;
        m_FirstTypeItem = vTab;
        m_TypeName.text = m_FirstTypeItem.Name;
    }
    #endregion

    #region UIMethod
    public void SetSelectFales()
    {
        m_bSelect = false;
        // The arrow's z rotation shows the state: 0 degrees when collapsed and 180 when selected.
        m_Arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void SetSelectTrue()
    {
        m_bSelect = true;
        m_Arrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
    }

    public void FirstTypeItemBtnOnClick()
    {
        // The -1 values and the empty name reset every filter in the shared cache, so a newly
        // chosen class starts an unfiltered search.
        GameManager.gameManager.AuctionManager.CacheSearchId = -1;
        GameManager.gameManager.AuctionManager.CachaBuyItem = null;
        GameManager.gameManager.AuctionManager.CacheFirstItem = m_FirstTypeItem;

        GameManager.gameManager.AuctionManager.CacheSearchQuality = -1;
        GameManager.gameManager.AuctionManager.CacheSearchJieLvl = -1;
        GameManager.gameManager.AuctionManager.CacheSearchStarCount = -1;
        GameManager.gameManager.AuctionManager.CacheSearchItemName = string.Empty;
        CEventManager.Instance.FireEvent(EEventType.WantBuyClearFilterResult);
        SetSelectTrue();
        SwitchToShow();
    }
    #endregion

    #region UILiener
    public void FirstTypeItemButtonOnclick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (false == m_bSelect)
        {
            FirstTypeItemBtnOnClick();
        }
        else
        {
            //展开/收纳下级拍品类型
            CEventManager.Instance.FireEvent<int>(EEventType.WantBuyFirstType_OnSelect, Index);
            SetSelectFales();
        }
    }
    #endregion

    void SwitchToShow()
    {
        // The row's Index and a trailing 0 are sent along with the class to the second-type
        // loader.
        CEventManager.Instance.FireEvent<Tab_AuctionClass, int, int>(EEventType.WantBuy_LoadSecondType, m_FirstTypeItem, Index, 0);
        CEventManager.Instance.FireEvent(EEventType.WantBuy_ResetScrollView);
    }
}
