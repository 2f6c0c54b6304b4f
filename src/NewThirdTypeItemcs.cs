/*
 * Fills one auction listing row and handles its two buttons. InitThirdTypeItem first runs
 * InitInspector to find the prefab's widgets and attach click handlers. It then stores the listing
 * in m_AuctionData, shows the display control that matches the payload kind (common or equipment,
 * BenYuan, JieYuan), and fills in the name, combat power, prices and password marker. The click
 * handlers read that same m_AuctionData. BuyBtnOnClick refuses the player's own listing, caches
 * the listing with the auction manager, and opens a confirm UI that is then sent a copy of the
 * item.
 */
using Games.Item;
using Shark;
using static Shark.GC_DispatchEventList;
using System;
using UnityEngine;

public class NewThirdTypeItemcs : ComponentBase
{
    private JieYuanItemCtrl m_ItemCtrl_JieYuan;
    private BenYuanItemCtrl m_ItemCtrl_BenYuan;
    private UIItemCtrl m_ItemCtrl;
    private UILabel m_ItemName;
    private GameObject m_EquipPoint;
    private UILabel m_EquipCombatPower;
    private UILabel m_ItemPrice;
    private UILabel m_ItemTotalPrice;
    private GameObject m_PasswordTitle;
    private CItem m_Item;
    private GC_SearchFriend_Ret.SMDBenYuanItemUnit m_Item_BenYuan;
    private GC_SearchFriend_Ret.SMDJieYuanItemUnit m_Item_JieYuan;
    private GC_SearchFriend_Ret.SMDAuctionItem m_AuctionData;
    public GC_SearchFriend_Ret.SMDAuctionItem AuctionData
    {
        get { return m_AuctionData; }
    }

    /// <summary>
    /// Widgets are read from the AttributeList by fixed index: slots 0–2 are the three item
    /// controls, 3–8 are the labels and markers, 9–10 are the quality effect and title for the
    /// common control, and button 0 is the buy button. Reordering the prefab's lists changes which
    /// widget each field gets.
    /// </summary>
    private void InitInspector()
    {
        var mAttributeList = rootObj.GetComponent<AttributeList>();
        var tmpAttriBute = mAttributeList.m_lstGameObj;

        m_ItemCtrl_JieYuan = this.CheckAndAddComp<JieYuanItemCtrl>(tmpAttriBute[0], true);
        m_ItemCtrl_BenYuan = this.CheckAndAddComp<BenYuanItemCtrl>(tmpAttriBute[1], true);
        m_ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(tmpAttriBute[2], true);
        m_ItemCtrl.SetQualityEffect(tmpAttriBute[9]);
        m_ItemCtrl.SetItemTitle(tmpAttriBute[10]);
        // Clicking the common item's icon routes to that control's auction click handler.
        EventDelegate.Add(m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick, m_ItemCtrl.BtnOnClickByAuction);

        m_ItemName = tmpAttriBute[3].GetComponent<UILabel>();
        m_EquipPoint = tmpAttriBute[4];
        m_EquipCombatPower = tmpAttriBute[5].GetComponent<UILabel>();
        m_ItemPrice = tmpAttriBute[6].GetComponent<UILabel>();
        m_ItemTotalPrice = tmpAttriBute[7].GetComponent<UILabel>();
        m_PasswordTitle = tmpAttriBute[8];
        EventDelegate.Add(mAttributeList.m_lstUIButton[0].onClick, BuyBtnOnClick);
    }

    /// <summary>
    /// The payload checks run in order and each one clears the other fields, so if several payloads
    /// are non-null the last one checked (JieYuan) decides what is shown.
    /// </summary>
    public void InitThirdTypeItem(GC_SearchFriend_Ret.SMDAuctionItem vData)
    {
        InitInspector();
        // Divides the price in the unit-price calculation below; only common items replace it with
        // their stack count.
        int amount = 1;
        m_AuctionData = vData;
        if (vData.ComItem != null)
        {
            m_Item_BenYuan = null;
            m_Item_JieYuan = null;
            m_Item = new CItem(vData.ComItem);
            // The combat-power row is hidden for common items and shown for equipment. The BenYuan
            // and JieYuan branches set its text but leave its active state as it was.
            m_EquipPoint.SetActive(false);
            amount = m_AuctionData.ComItem.ItemCount;
        }
        if (vData.EquipItem != null)
        {
            m_Item_BenYuan = null;
            m_Item_JieYuan = null;
            m_Item = new CItem(vData.EquipItem);
            m_EquipPoint.SetActive(true);
            m_EquipCombatPower.text = m_Item.GetCombatValue().ToString();
        }
        if (vData.BenYuanItem != null)
        {
            m_Item = null;
            m_Item_JieYuan = null;
            m_Item_BenYuan = vData.BenYuanItem;
            m_EquipCombatPower.text = BenYuanData.GetCombatPower(m_Item_BenYuan).ToString();
        }
        if (vData.JieYuanItem != null)
        {
            m_Item = null;
            m_Item_BenYuan = null;
            m_Item_JieYuan = vData.JieYuanItem;
            m_EquipCombatPower.text = GameManager.gameManager.PlayerDataPool.JieYuanData.GetBasicCombatPowerByUnit(m_Item_JieYuan).ToString();
        }

        // All three displays are hidden first, then only the one whose data is set is shown. If
        // the table lookup for a BenYuan or JieYuan id returns null, its display stays hidden and
        // the name label keeps its previous text.
        m_ItemCtrl.rootObj.SetActive(false);
        m_ItemCtrl_BenYuan.rootObj.SetActive(false);
        m_ItemCtrl_JieYuan.rootObj.SetActive(false);

        if (m_Item != null)
        {
            m_ItemCtrl.rootObj.SetActive(true);
            m_ItemCtrl.ChangeItem(m_Item);
            m_ItemName.text = m_Item.GetName();
            if (m_Item.IsEquipMent())
            {
                // Equipment names get a tier suffix, built from JieLvl and placed after a middle
                // dot.
                m_ItemName.text = m_ItemName.text + "·" + AuctionItemOperator.SetJieLvlName(m_Item.GetEquipAttrTab.JieLvl);
            }
        }
        if (m_Item_BenYuan != null)
        {
            Tab_BenYuanItemBase mLifeSkill = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_Item_BenYuan.Id);
            if (mLifeSkill != null)
            {
                m_ItemCtrl_BenYuan.rootObj.SetActive(true);
                m_ItemCtrl_BenYuan.ChangeItem(m_Item_BenYuan);
                m_ItemName.text = mLifeSkill.Name;
            }
        }

        if (m_Item_JieYuan != null)
        {
            Tab_JieYuanBase mJieYuan = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_Item_JieYuan.Id);
            if (mJieYuan != null)
            {
                m_ItemCtrl_JieYuan.rootObj.SetActive(true);
                m_ItemCtrl_JieYuan.ChangeItem(m_Item_JieYuan, true, false);
                m_ItemName.text = mJieYuan.Name;
            }
        }

        m_ItemTotalPrice.text = m_AuctionData.Price.ToString();
        // Example: a price of 10 for 3 items gives 3.333…, whose string contains a dot, so it
        // shows as "3.33". A price of 9 for 3 gives 3 and shows as "3". A price of 2 for 5 gives
        // 0.4 and shows as "<1".
        double mIndexPrice = (double)m_AuctionData.Price / (double)amount;
        if (mIndexPrice < 1)
        {
            m_ItemPrice.text = "<1";
        }
        else
        {
            if (mIndexPrice.ToString().Contains("."))
            {
                m_ItemPrice.text = mIndexPrice.ToString("f2");
            }
            else
            {
                m_ItemPrice.text = mIndexPrice.ToString();
            }
        }
        // The marker is shown only when the listing carries a password.
        if (m_AuctionData.PasswordSpecified)
        {
            m_PasswordTitle.SetActive(true);
        }
        else
        {
            m_PasswordTitle.SetActive(false);
        }
    }

    /// <summary>
    /// Plays a sound and caches the listing for buying, but opens no confirm UI.
    /// </summary>
    public void ThirdItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        GameManager.gameManager.AuctionManager.CachaBuyItem = m_AuctionData;
    }

    public void BuyBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // The main player's GUID is converted to Int64 to compare with the seller. On a match a
        // tip is shown and the method returns before anything is cached.
        if (m_AuctionData.SellerGuid == Convert.ToInt64(Singleton<ObjManager>.Instance.MainPlayer.GUID))
        {
            MessageTipManager.ShowTips(3317);
            return;
        }
        GameManager.gameManager.AuctionManager.CachaBuyItem = m_AuctionData;
        CItem mSetItem = null;
        GC_SearchFriend_Ret.SMDBenYuanItemUnit mSetBenYuan = null;
        GC_SearchFriend_Ret.SMDJieYuanItemUnit mSetJieYuan = null;
        // Every lambda below captures this single variable, so each callback reads whatever it
        // holds when ShowUI invokes that callback.
        object mObj = null;
        if (m_AuctionData.ComItem != null)
        {
            mSetItem = new CItem(m_AuctionData.ComItem);
            mObj = mSetItem;
            // The event is raised inside the callback ShowUI invokes, not straight after the
            // ShowUI call.
            UIManager.ShowUI(UIInfo.BuyAuctionItemConfirmUI, (bSync, vParam) =>
            {
                // Common items and equipment both send AuctionItemType_Item; only the wrapped
                // object differs.
                CEventManager.Instance.FireEvent(EEventType.ON_OPEN_AUCTIONITEM_PASSWORD_CONFIRM_UI, mObj, EAuctionItemType.AuctionItemType_Item, m_AuctionData.PasswordSpecified);
            });
        }
        if (m_AuctionData.EquipItem != null)
        {
            mSetItem = new CItem(m_AuctionData.EquipItem);
            mObj = mSetItem;
            UIManager.ShowUI(UIInfo.BuyAuctionItemConfirmUI, (bSync, vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ON_OPEN_AUCTIONITEM_PASSWORD_CONFIRM_UI, mObj, EAuctionItemType.AuctionItemType_Item, m_AuctionData.PasswordSpecified);
            });
        }
        if (m_AuctionData.BenYuanItem != null)
        {
            // The new unit gets only Id, Guid, IsBind, Level and StarCount from the listing; its
            // other fields keep their defaults.
            mSetBenYuan = new GC_SearchFriend_Ret.SMDBenYuanItemUnit();
            mSetBenYuan.Id = m_AuctionData.BenYuanItem.Id;
            mSetBenYuan.Guid = m_AuctionData.BenYuanItem.Guid;
            mSetBenYuan.IsBind = m_AuctionData.BenYuanItem.IsBind;
            mSetBenYuan.Level = m_AuctionData.BenYuanItem.Level;
            mSetBenYuan.StarCount = m_AuctionData.BenYuanItem.StarCount;
            mObj = mSetBenYuan;
            UIManager.ShowUI(UIInfo.BuyAuctionItemConfirmUI, (bSync, vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ON_OPEN_AUCTIONITEM_PASSWORD_CONFIRM_UI, mObj, EAuctionItemType.AuctionItemType_BenYuanItem, m_AuctionData.PasswordSpecified);
            });
        }
        if (m_AuctionData.JieYuanItem != null)
        {
            // The new unit gets only Id, Guid and IsNew from the listing.
            mSetJieYuan = new GC_SearchFriend_Ret.SMDJieYuanItemUnit();
            mSetJieYuan.Id = m_AuctionData.JieYuanItem.Id;
            mSetJieYuan.Guid = m_AuctionData.JieYuanItem.Guid;
            mSetJieYuan.IsNew = m_AuctionData.JieYuanItem.IsNew;
            mObj = mSetJieYuan;
            UIManager.ShowUI(UIInfo.BuyAuctionItemConfirmUI, (bSync, vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ON_OPEN_AUCTIONITEM_PASSWORD_CONFIRM_UI, mObj, EAuctionItemType.AuctionItemType_JieYuanItem, m_AuctionData.PasswordSpecified);
            });
        }
    }
}
