/*
 * Displays one of the player's own auction listings as a row. It uses a general UIItemCtrl for
 * common or equipment items and dedicated controls for BenYuan and JieYuan units. InitMySaleItem
 * picks one payload of the SMDAuctionItem to show and sets the sold-out marker, the password
 * marker and the price. Reset switches the row to its empty state. A click stores the listing in
 * the AuctionManager cache and opens the tip that matches the payload held.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using ixlavo.hotfix;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.Item;

public class NewMySaleItem : ComponentBase
{
    JieYuanItemCtrl m_ItemCtrl_JieYuan;
    GameObject m_ItemCtrl_JieYuanGo;

    BenYuanItemCtrl m_ItemCtrl_BenYuan;
    GameObject m_ItemCtrl_BenYuanGo;

    UIItemCtrl m_ItemCtrl;
    GameObject m_ItemCtrlObject;
    GameObject m_SoldOutTitle;
    UILabel m_Prices;
    UILabel m_ItemName;
    GameObject m_PasswordTitle;
    GameObject m_HaveRoot;
    GameObject m_NotHaveRoot;

    UIButton m_NewMySaleItemBtn;

    CItem m_Item;
    SMDBenYuanItemUnit m_Item_BenYuan;
    SMDJieYuanItemUnit m_Item_JieYuan;
    SMDAuctionItem m_DataItem;

    public override void Awake()
    {
        InitInspector();
    }

    #region BaseMethod
    /// <summary>
    /// Entries 0 to 10 of the AttributeList are read by position. The general item control also
    /// receives the quality effect, the title object and a click handler of its own.
    /// </summary>
    void InitInspector()
    {
        AttributeList att = rootObj.GetComponent<AttributeList>();
        List<GameObject> gameObjects = att.m_lstGameObj;

        m_ItemCtrl_JieYuan = this.CheckAndAddComp<JieYuanItemCtrl>(gameObjects[0], true);
        m_ItemCtrl_BenYuan = this.CheckAndAddComp<BenYuanItemCtrl>(gameObjects[1], true);
        m_ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(gameObjects[2], true);

        m_ItemCtrl.SetQualityEffect(gameObjects[9]);
        m_ItemCtrl.SetItemTitle(gameObjects[10]);
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.NoneBtnOnClick));

        m_SoldOutTitle = gameObjects[3];
        m_Prices = gameObjects[4].GetComponent<UILabel>();
        m_ItemName = gameObjects[5].GetComponent<UILabel>();
        m_PasswordTitle = gameObjects[6];

        m_HaveRoot = gameObjects[7];
        m_NotHaveRoot = gameObjects[8];

        m_NewMySaleItemBtn = att.m_lstUIButton[0];
        EventDelegate m_MySaleItemBtnDelegate = new EventDelegate(ItemBtnOnClick);
        m_NewMySaleItemBtn.onClick.Clear();
        m_NewMySaleItemBtn.onClick.Add(m_MySaleItemBtnDelegate);
    }

    public void InitMySaleItem(SMDAuctionItem vItem)
    {
        m_HaveRoot.SetActive(true);
        m_NotHaveRoot.SetActive(false);

        // The checks run in order and each later hit clears the other fields, so JieYuan wins over
        // BenYuan, BenYuan over equipment, and equipment over common. For example, a listing with
        // both ComItem and JieYuanItem first builds a CItem and then drops it for the JieYuan
        // unit. If all four payloads are null, the fields keep whatever an earlier call left.
        m_DataItem = vItem;
        if (null != m_DataItem.ComItem)
        {
            m_Item_BenYuan = null;
            m_Item_JieYuan = null;
            m_Item = new CItem(vItem.ComItem);
        }
        if (null != m_DataItem.EquipItem)
        {
            m_Item_BenYuan = null;
            m_Item_JieYuan = null;
            m_Item = new CItem(vItem.EquipItem);
        }
        if (null != m_DataItem.BenYuanItem)
        {
            m_Item = null;
            m_Item_JieYuan = null;
            m_Item_BenYuan = m_DataItem.BenYuanItem;
        }
        if (null != m_DataItem.JieYuanItem)
        {
            m_Item = null;
            m_Item_BenYuan = null;
            m_Item_JieYuan = m_DataItem.JieYuanItem;
        }

        // All three displays are hidden first so that at most one is visible afterwards.
        m_ItemCtrl.rootObj.SetActive(false);
        m_ItemCtrl_BenYuan.rootObj.SetActive(false);
        m_ItemCtrl_JieYuan.rootObj.SetActive(false);
        if (null != m_Item)
        {
            // A State of 5 shows the sold-out title and any other state hides it; the same test is
            // repeated for each payload kind.
            if (5 == m_DataItem.State)
            {
                m_SoldOutTitle.SetActive(true);
            }
            else
            {
                m_SoldOutTitle.SetActive(false);
            }
            m_ItemCtrl.rootObj.SetActive(true);
            m_ItemCtrl.ChangeItem(m_Item);

            if (true == m_Item.IsEquipMent())
            {
                // For equipment, a middle dot and the name AuctionItemOperator gives for the
                // item's JieLvl are appended to the item name.
                m_ItemName.text = m_Item.GetName() + "·" + AuctionItemOperator.SetJieLvlName(m_Item.GetEquipAttrTab.JieLvl);
            }
            else
            {
                m_ItemName.text = m_Item.GetName();
            }
        }

        if (null != m_Item_BenYuan)
        {
            if (5 == m_DataItem.State)
            {
                m_SoldOutTitle.SetActive(true);
            }
            else
            {
                m_SoldOutTitle.SetActive(false);
            }
            // When the table has no row for the unit's Id, the control stays hidden and the name
            // label keeps its previous text.
            Tab_BenYuanItemBase tabItem = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_Item_BenYuan.Id);
            if (null != tabItem)
            {
                m_ItemCtrl_BenYuan.rootObj.SetActive(true);
                m_ItemCtrl_BenYuan.ChangeItem(m_Item_BenYuan);
                m_ItemName.text = tabItem.Name;
            }
        }

        if (null != m_Item_JieYuan)
        {
            if (5 == m_DataItem.State)
            {
                m_SoldOutTitle.SetActive(true);
            }
            else
            {
                m_SoldOutTitle.SetActive(false);
            }
            Tab_JieYuanBase tabItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_Item_JieYuan.Id);
            if (null != tabItem)
            {
                m_ItemCtrl_JieYuan.rootObj.SetActive(true);
                m_ItemCtrl_JieYuan.ChangeItem(m_Item_JieYuan);
                m_ItemName.text = tabItem.Name;
            }
        }

        m_Prices.text = m_DataItem.Price.ToString();
        // The password marker is shown when the listing specifies a password.
        m_PasswordTitle.SetActive(m_DataItem.PasswordSpecified);
    }

    /// <summary>
    /// Clears every item field, so a click on a reset row pops no tip.
    /// </summary>
    public void Reset()
    {
        m_Item = null;
        m_Item_BenYuan = null;
        m_Item_JieYuan = null;
        m_DataItem = null;
        // Shows the empty placeholder, the reverse of what InitMySaleItem sets first.
        m_HaveRoot.SetActive(false);
        m_NotHaveRoot.SetActive(true);
    }
    #endregion

    #region UIMethod
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The listing is cached before any tip opens, even after Reset has set it to null.
        // InitMySaleItem and Reset each leave at most one payload field set, so at most one tip
        // opens.
        GameManager.gameManager.AuctionManager.CacheSMDAuctionItem = m_DataItem;
        if (null != m_Item)
        {
            PopTip.Instance.ToPopAuctionItemTipBtSate(m_Item, m_DataItem, EAuctionItemType.Item);
        }
        if (null != m_Item_BenYuan)
        {
            PopTip.Instance.ToPopAuctionItemTipBtSate(m_Item_BenYuan, m_DataItem, EAuctionItemType.BenYuan);
        }
        if (null != m_Item_JieYuan)
        {
            PopTip.Instance.ToPopAuctionItemTipBtSate(m_Item_JieYuan, m_DataItem, EAuctionItemType.JieYuan);
        }
    }
    #endregion

    #region UILiener
    #endregion
}
