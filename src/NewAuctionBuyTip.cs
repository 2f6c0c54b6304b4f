/*
 * Runs a purchase confirmation panel for one auction item. Awake binds widgets from the root's
 * AttributeList and listens for panel activate and deactivate events, so the buy-tip event is
 * subscribed only while this panel is active. When that event delivers an item, its kind and a
 * password flag, InitAuctionBuyTip keeps at most one of the three typed item fields set and shows
 * the matching display. It then fills the count, the total price from the auction manager's cached
 * buy item, and the player's balance. The buy button checks the balance, then either opens the
 * password prompt or buys directly, and closes the panel.
 */
using UnityEngine;
using Games.GlobeDefine;
using System.Collections.Generic;
using SPCmd = Shark.GC_DispatchEventList;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class NewAuctionBuyTip :  ComponentBase
{
    //---------------- 组件变量 ---------------
    private JieYuanItemCtrl         m_ItemCtrl_JieYuan;
    private BenYuanItemCtrl         m_ItemCtrl_BenYuan;
    private UIItemCtrl              m_ItemCtrl;
    private UILabel                 m_ItemName;         //道具名称
    private UILabel                 m_ItemCount;        //道具数量
    private UILabel                 m_ItemTotalPrice;   //道具总价
    private UILabel                 m_OwnerPrice;
    
    private int                     m_nItemCount;       //道具数量
    private double                  m_nItemPrice;       //原价
    private int                     m_nItemTotalPrice;  //总价
    
    private int                     m_AuctionState;

    /// <summary>
    /// Raw item from the event; ExChangeAuctionItem casts this field, not its parameter, into one
    /// of the three typed fields below.
    /// </summary>
    private object                  m_AuctionItem = null;               // 界面操作的物品数据
    private CItem                   m_AuctionItem_Normal = null;        // 界面操作的物品数据 —— 普通物品
    private SPCmd.GC_SearchFriend_Ret.SMDBenYuanItemUnit m_AuctionItem_BenYuan = null; // 界面操作的物品数据 —— 本源
    private SPCmd.GC_SearchFriend_Ret.SMDJieYuanItemUnit m_AuctionItem_JieYuan = null; // 界面操作的物品数据 —— 结缘

    /// <summary>
    /// Set on every InitAuctionBuyTip call and read by BuyBtnOnClick to choose between the password
    /// prompt and a direct buy.
    /// </summary>
    private bool					m_bIsHavePassword = false;		// 是否设置了拍卖密码

    public override void Awake()
    {
        InitInspector();

        // 有的时候，界面始终是激活状态，比如ToolTip，此时需要用一个事件去手动触发相应的处理
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIBOX_Event_Active, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIBOX_Event_DeActive, HandleOnDisable);
    }

    private void InitInspector()
    {
        m_nItemCount = 1;
        m_nItemPrice = 0;
        m_nItemTotalPrice = 0;
        m_AuctionState = 0;

        AttributeList holder = rootObj.GetComponent<AttributeList>();
        List<GameObject>  lstGos = holder.m_lstGameObj;
        List<UIButton>  lstBts = holder.m_lstUIButton;
        // The prefab's AttributeList must hold at least nine objects and two buttons. Objects 0 to
        // 2 are the item displays, 3 to 6 are the labels, and 7 and 8 are the quality effect and
        // title.
        m_ItemCtrl_JieYuan = CheckAndAddComp<JieYuanItemCtrl>(lstGos[0]);
        m_ItemCtrl_BenYuan = CheckAndAddComp<BenYuanItemCtrl>(lstGos[1]);

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(lstGos[2]);
        m_ItemCtrl.SetQualityEffect(lstGos[7]);
        m_ItemCtrl.SetItemTitle(lstGos[8]);

        m_ItemName = lstGos[3].GetComponent<UILabel>();
        m_ItemCount = lstGos[4].GetComponent<UILabel>();
        m_ItemTotalPrice = lstGos[5].GetComponent<UILabel>();
        m_OwnerPrice = lstGos[6].GetComponent<UILabel>();

        lstBts[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        lstBts[1].onClick.Add(new EventDelegate(BuyBtnOnClick));  
    }

    private void HandleOnEnable(string str)
    {
        // Activate and deactivate events carry a panel name, so any panel other than this root is
        // ignored.
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<object, EAuctionItemType, bool>(EEventType.UIBOX_Event_AuctionBuyTip,InitAuctionBuyTip);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<object, EAuctionItemType, bool>(EEventType.UIBOX_Event_AuctionBuyTip, InitAuctionBuyTip);
    }

    /// <summary>
    /// Fields for the other two kinds are nulled, which keeps GetGuid and GetCount from reading a
    /// stale item. An unknown eType leaves all three fields unchanged.
    /// </summary>
    private void ExChangeAuctionItem(object vAuctionItem, EAuctionItemType eType)
    {
        if(eType == EAuctionItemType.eAuctionItem_Normal)
        {
            m_AuctionItem_BenYuan = null;
            m_AuctionItem_JieYuan = null;
            m_AuctionItem_Normal = m_AuctionItem as CItem;
        }else if(eType == EAuctionItemType.eAuctionItem_Benyuan)
        {
            m_AuctionItem_Normal = null;
            m_AuctionItem_JieYuan = null;
            m_AuctionItem_BenYuan = m_AuctionItem as SPCmd.GC_SearchFriend_Ret.SMDBenYuanItemUnit;
        }else if (eType == EAuctionItemType.eAuctionItem_JieYuan)
        {
            m_AuctionItem_Normal = null;
            m_AuctionItem_BenYuan = null;
            m_AuctionItem_JieYuan = m_AuctionItem as SPCmd.GC_SearchFriend_Ret.SMDJieYuanItemUnit;
        }
    }

    /// <summary>
    /// Checked in the order normal, BenYuan, JieYuan. The -1 result means nothing usable is set,
    /// and InitAuctionBuyTip then skips filling the price.
    /// </summary>
    private long  GetGuid()
    {
        if (m_AuctionItem_Normal != null)
            return m_AuctionItem_Normal.ItemGuid;

        if (m_AuctionItem_BenYuan != null)
            return m_AuctionItem_BenYuan.Guid;
        
        if (m_AuctionItem_JieYuan != null)
            return m_AuctionItem_JieYuan.Guid;

        return -1;
    }

    /// <summary>
    /// Only normal items report a stack size; the other kinds and the empty case all count as one.
    /// </summary>
    private int GetCount()
    {
        if (m_AuctionItem_Normal != null)
            return m_AuctionItem_Normal.ItemCount;
        if (m_AuctionItem_BenYuan != null)
            return 1;
        if (m_AuctionItem_JieYuan != null)
            return 1;

        return 1;
    }

    private void InitAuctionBuyTip(object vItem,EAuctionItemType eType,bool IsHavePassword)
    {
        // Must precede ExChangeAuctionItem, because that method reads m_AuctionItem rather than
        // vItem.
        m_AuctionItem = vItem;
        ExChangeAuctionItem(vItem, eType);
        // All three displays are hidden first, so only the one for the current kind ends up
        // visible.
        m_ItemCtrl_BenYuan.rootObj.SetActive(false);
        m_ItemCtrl.rootObj.SetActive(false);
        m_ItemCtrl_JieYuan.rootObj.SetActive(false);
        m_bIsHavePassword = IsHavePassword;

        if (eType == EAuctionItemType.eAuctionItem_Normal)
        {
            m_ItemCtrl.rootObj.SetActive(true);
            m_ItemCtrl.ChangeItem(m_AuctionItem_Normal);
            // Assumes vItem really was a CItem, since the cast result is dereferenced here.
            m_ItemName.text = m_AuctionItem_Normal.GetCommonItemTab.Name;
        }
        else if (eType == EAuctionItemType.eAuctionItem_Benyuan)
        {
            Tab_BenYuanItemBase vBenyuanItemBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_AuctionItem_BenYuan.Id);
            // If the table has no row for this id, no display is shown and the name label keeps
            // its previous text.
            if (vBenyuanItemBase != null)
            {
                m_ItemCtrl_BenYuan.rootObj.SetActive(true);
                m_ItemCtrl_BenYuan.ChangeItem(m_AuctionItem_BenYuan);
                m_ItemName.text = vBenyuanItemBase.Name;
            }
        }
        else if (eType == EAuctionItemType.eAuctionItem_JieYuan)
        {
            Tab_JieYuanBase vJieYuanItemBase = DataInstance< Tab_JieYuanBase>.Instance.GetDataById( m_AuctionItem_JieYuan.Id);
            if (vJieYuanItemBase != null)
            {
                m_ItemCtrl_JieYuan.rootObj.SetActive(true);
                m_ItemCtrl_JieYuan.ChangeItem(m_AuctionItem_JieYuan, true);
                m_ItemName.text = vJieYuanItemBase.Name;
            }
        }

        // The total is taken from the cached buy item's Price as a whole, not computed from a unit
        // price times the count.
        SPCmd.GC_SearchFriend_Ret.SMDAuctionItem tBuyItem = GameManager.gameManager.AuctionManager.CachaBuyItem;
        // Without a cached item or a guid, the count, price labels and m_nItemTotalPrice keep
        // their values from the previous item.
        if (null != tBuyItem && GetGuid() != -1)
        {
            m_nItemCount = GetCount();
            m_ItemCount.text = m_nItemCount.ToString();

            m_nItemTotalPrice = tBuyItem.Price;
            m_ItemTotalPrice.text = m_nItemTotalPrice.ToString();

            long vOwnerPrice = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.DIzuan); // 账户余额
            m_OwnerPrice.text = vOwnerPrice.ToString();

            // The total gets the first colour only when it exceeds the balance. For example, a
            // price of 500 with a balance of 300 uses the first colour, and a price of 300 with a
            // balance of 300 uses the second.
            if (m_nItemTotalPrice > vOwnerPrice)
                m_ItemTotalPrice.color = Utils.GetColorByString("ff0a0a");
            else
                m_ItemTotalPrice.color = Utils.GetColorByString("1851a6");
        }
        
    }

    public void BuyBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        long vOwnerPrice = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.DIzuan); // 账户余额

        // 金额不足
        if (vOwnerPrice < m_nItemTotalPrice)
        {
            // The check is strict, so a balance exactly equal to the total goes on to the
            // purchase.
            MessageTipManager.ShowTips(3103);
            return;
        }

		// 需要输入密码
		if (m_bIsHavePassword)
        {
			// The purchase is handed to the password panel, which receives the item guid.
			TipAuctionPassword.OpenAuctionPasswordUI(GetGuid(), -1, -1, TipAuctionPassword.EAuctionPasswordType.Type_Buy);
		}
		// 密码为空可直接购买
		else
        {
            // Without a password, the buy request is sent at once with an empty password string.
            AuctionItemOperator.BuyItem(GetGuid(), (int)EAuctionBuyType.eAuction_BuyNmeber, string.Empty);
        }

		// The panel closes in both branches right after the request is issued. It does not wait
		// for the outcome.
		CloseUIBtnOnClick();
    }

    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI((int)EUIType.AuctionBuy, true, false);
    }

    public override void Dispose()
    {
        // Calling HandleOnDisable with the panel's own name removes the buy-tip subscription even
        // if no deactivate event arrived.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIBOX_Event_Active, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIBOX_Event_DeActive, HandleOnDisable);

        // Counters are reset to the same values InitInspector sets.
        m_nItemCount = 1;
        m_nItemPrice = 0;
        m_nItemTotalPrice = 0;
        m_AuctionState = 0;

        AttributeList holder = rootObj.GetComponent<AttributeList>();
        List<UIButton> lstBts = holder.m_lstUIButton;
        
        m_ItemCtrl_JieYuan = null;
        m_ItemCtrl_BenYuan = null;
        m_ItemCtrl = null;
        m_ItemName = null;
        m_ItemCount = null;
        m_ItemTotalPrice = null;
        m_OwnerPrice = null;

        // Strips the click handlers from every listed button, including the close and buy handlers
        // added in InitInspector.
        for (int i = 0; i < lstBts.Count; ++i )
            Utils.RemoveButtonOnClickEnvent(lstBts[i]);
    }
}
