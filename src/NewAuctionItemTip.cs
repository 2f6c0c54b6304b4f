/*
 * Drives an auction tip panel that shows one item of one of three kinds (normal, BenYuan or
 * JieYuan) in one of six states. It lets the player pick a count and a total price, and it sends
 * stall-on, re-stall-on or stall-off requests through AuctionItemOperator. Awake binds widgets
 * from the AttributeList by index and subscribes to the enable and disable events, which in turn
 * subscribe the refresh and number-board events. A ReFreshAuctionItemTip event runs
 * InitAuctionItemTip, which reads the item from PlayerDataPool, narrows it into one typed field
 * and picks the layout for the state number. Count, unit price and total price are shared fields
 * that each button handler reads and updates, and AuctionManager.TipAuctionItemType chooses the
 * branch in most methods.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
using Games.Item;


public class NewAuctionItemTip : ComponentBase
{
    #region Inspector
    /// <summary>
    /// The widgets below are looked up by fixed list position in InitInspector, so reordering the
    /// prefab's AttributeList lists rebinds every one of them.
    /// </summary>
    private UILabel         m_TipTitle;
    private JieYuanItemCtrl m_ItemCtrl_JieYuan;
    private BenYuanItemCtrl m_ItemCtrl_BenYuan;
    private UIItemCtrl      m_ItemCtrl;
    private UILabel         m_ItemName;
    private UILabel         m_ItemCount;
    private UILabel         m_ItemPrice;
    private UILabel         m_ItemTotalPrice;

    /// <summary>
    /// The count step buttons are shown only by InitItemStallOn (state 0) and hidden by every other
    /// layout method.
    /// </summary>
    private GameObject      m_CountSubBtn;
    private GameObject      m_CountAddBtn;
    private GameObject      m_CountMaxBtn;
    /// <summary>
    /// One keypad is shared for two inputs. Its localPosition y tells ChoseNumBoard whether it is
    /// editing the total price (y 12) or the count (y 158).
    /// </summary>
    private NumBoardUI      m_NumBoard;

    /// <summary>
    /// Each InitXxx layout method leaves exactly one of these three roots active.
    /// </summary>
    private GameObject      m_StallOnRoot;
    private GameObject      m_OnSellRoot;
    private GameObject      m_SoldOutRoot;
    #endregion


    /// <summary>
    /// Unit price shown to the player. It is computed as total divided by count with float
    /// division, so 10 / 3 gives about 3.33.
    /// </summary>
    private double              m_nItemPrice;
    /// <summary>
    /// Selected count. It starts at 1, and SubBtnOnClick never takes it below 1.
    /// </summary>
    private int                 m_nItemCount = 1;
    /// <summary>
    /// Total price, either typed on the keypad or copied from the cached server item. The stall-on
    /// and re-stall-on handlers refuse values below 2.
    /// </summary>
    private int                 m_nItemTotalPrice;

    /// <summary>
    /// State number from the refresh event: 0 and 1 are stall on, 2 and 3 are on sell, 4 and 5 are
    /// sold out. It decides which keypad buttons respond.
    /// </summary>
    private int                 m_AuctionState;

    /// <summary>
    /// Untyped item taken from PlayerDataPool.TipAuctionItem. ExChangeAuctionItem casts it into the
    /// typed field that matches TipAuctionItemType and sets the other two to null.
    /// </summary>
    private object                                                          m_AuctionItem;
    private CItem                                                           m_AuctionItem_Normal;
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit      m_AuctionItem_BenYuan;
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit      m_AuctionItem_JieYuan;


    #region Init
    public override void Awake()
    {
        // InitInspector must run first, because HandleOnEnable and the final SetActive call use
        // fields that it fills.
        InitInspector();

        // Passing this object's own name subscribes ReFreshAuctionItemTip and AuctionChoseNumBoard
        // right away, without waiting for a DoTipEnable event.
        HandleOnEnable(this.rootObj.name);
        // Later enable and disable events add or drop those two subscriptions again, filtered by
        // object name.
        CEventManager.Instance.RegisterEvent<string>(EEventType.DoTipEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DoTipDisable, HandleOnDisable);


        m_NumBoard.rootObj.SetActive(false);
    }


    /// <summary>
    /// Binds widgets and click handlers by list position: game objects 0 to 17 and buttons 0 to 11.
    /// Close has two buttons (0 and 9), and so does stall-off (6 and 10).
    /// </summary>
    private void InitInspector()
    {
        var am                      = rootObj.GetComponent<AttributeList>();
        List<GameObject> goList     = am.m_lstGameObj;
        List<UIButton> btnList      = am.m_lstUIButton;

        m_TipTitle                  = goList[0].GetComponent<UILabel>();
        m_ItemCtrl_JieYuan          = CheckAndAddComp<JieYuanItemCtrl>(goList[1], true);
        m_ItemCtrl_BenYuan          = CheckAndAddComp<BenYuanItemCtrl>(goList[2], true);
        // The item control is created only if none exists yet, so a second call keeps the existing
        // control.
        if (m_ItemCtrl == null)
        {
            m_ItemCtrl              = CheckAndAddComp<UIItemCtrl>(goList[3], true);
        }
        // Items 15 and 16 are handed to the item control rather than kept as fields here.
        m_ItemCtrl.SetQualityEffect(goList[15]);
        m_ItemCtrl.SetItemTitle(goList[16]);
        m_ItemName                  = goList[4].GetComponent<UILabel>();
        m_ItemCount                 = goList[5].GetComponent<UILabel>();
        m_ItemPrice                 = goList[6].GetComponent<UILabel>();
        m_ItemTotalPrice            = goList[7].GetComponent<UILabel>();

        m_CountSubBtn               = goList[8];
        m_CountAddBtn               = goList[9];
        m_CountMaxBtn               = goList[10];
        m_NumBoard                  = CheckAndAddComp<NumBoardUI>(goList[11], true);

        m_StallOnRoot               = goList[12];
        m_OnSellRoot                = goList[13];
        m_SoldOutRoot               = goList[14];

        // The component added on item 17 is not stored; this class only needs it to exist.
        CheckAndAddComp<OtherPlayerSalePanelLogic>(goList[17], true);
        btnList[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));

        btnList[1].onClick.Add(new EventDelegate(SubBtnOnClick));
        btnList[2].onClick.Add(new EventDelegate(AddBtnOnClick));
        btnList[3].onClick.Add(new EventDelegate(MaxBtnOnClick));

        btnList[4].onClick.Add(new EventDelegate(TotalPriceBtnOnClick));

        btnList[5].onClick.Add(new EventDelegate(ReStallOnBtnOnClicl));

        btnList[6].onClick.Add(new EventDelegate(StallOffBtnOnClick));

        btnList[7].onClick.Add(new EventDelegate(PasswordBtnOnClick));

        btnList[8].onClick.Add(new EventDelegate(StallOnBtnOnClick));

        btnList[9].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        btnList[10].onClick.Add(new EventDelegate(StallOffBtnOnClick));
        btnList[11].onClick.Add(new EventDelegate(ItemCountBtnOnClick));
    }


    /// <summary>
    /// Returns early unless IsEqualObjName accepts str; otherwise it subscribes the refresh and
    /// keypad handlers. HandleOnDisable removes exactly these two registrations, so the two methods
    /// must stay in step.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int>(EEventType.ReFreshAuctionItemTip, InitAuctionItemTip);
        CEventManager.Instance.RegisterEvent<int>(EEventType.AuctionChoseNumBoard, ChoseNumBoard);
    }


    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ReFreshAuctionItemTip, InitAuctionItemTip);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.AuctionChoseNumBoard, ChoseNumBoard);
    }


    /// <summary>
    /// Fills count, total and unit price from AuctionManager.CacheSMDAuctionItem. This happens only
    /// when the cached entry's guid matches the item being shown; otherwise the fields keep their
    /// previous values.
    /// </summary>
    private void CalcPrice()
    {
        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem cache = GameManager.gameManager.AuctionManager.CacheSMDAuctionItem;
            if (cache != null)
            { 
                            // Example: a cached price of 120 for a stack of 7 gives a unit price
                            // of 120 / 7, about 17.14, which SetOnePrice shows as 17.14.
                            if (AuctionItemOperator.GetGuid(cache) == m_AuctionItem_Normal.ItemGuid)
            { 
                    m_nItemCount = m_AuctionItem_Normal.ItemCount;
                    m_ItemCount.text = m_nItemCount.ToString();

                m_nItemTotalPrice   = cache.Price;
                m_ItemTotalPrice.text = m_nItemTotalPrice.ToString();

                m_nItemPrice = ((float)(m_nItemTotalPrice) / (float)(m_nItemCount));
                SetOnePrice();
            }
            }
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem cache = GameManager.gameManager.AuctionManager.CacheSMDAuctionItem;
            if (cache != null && cache.BenYuanItem.Guid == m_AuctionItem_BenYuan.Guid)
            {
                // BenYuan and JieYuan entries always count as one unit, so their unit price equals
                // the cached price.
                m_nItemCount = 1;
                m_ItemCount.text = m_nItemCount.ToString();

                m_nItemTotalPrice   = cache.Price;
                m_ItemTotalPrice.text = m_nItemTotalPrice.ToString();

                m_nItemPrice = ((float)(m_nItemTotalPrice) / (float)(m_nItemCount));
                SetOnePrice();
            }
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem cache = GameManager.gameManager.AuctionManager.CacheSMDAuctionItem;
            if (cache != null && cache.JieYuanItem.Guid == m_AuctionItem_JieYuan.Guid)
            {
                m_nItemCount = 1;
                m_ItemCount.text = m_nItemCount.ToString();

                m_nItemTotalPrice   = cache.Price;
                m_ItemTotalPrice.text = m_nItemTotalPrice.ToString();

                m_nItemPrice = ((float)(m_nItemTotalPrice) / (float)(m_nItemCount));
                SetOnePrice();
            }
        }
    }


    /// <summary>
    /// Works on m_AuctionItem, which the only caller has just set to the same object it passes in.
    /// The 'as' cast yields null when the object is not of the expected kind.
    /// </summary>
    private void ExChangeAuctionItem(object vAuctionItem)
    {
        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            m_AuctionItem_BenYuan = null;
            m_AuctionItem_JieYuan = null;

            m_AuctionItem_Normal = m_AuctionItem as CItem;
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            m_AuctionItem_Normal = null;
            m_AuctionItem_JieYuan = null;

            m_AuctionItem_BenYuan = m_AuctionItem as GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit;
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            m_AuctionItem_Normal = null;
            m_AuctionItem_BenYuan = null;

            m_AuctionItem_JieYuan = m_AuctionItem as GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit;
        }
    }
    #endregion




    #region 界面切换
    /// <summary>
    /// Handler for ReFreshAuctionItemTip, where nType picks the layout. When no tip item is set, it
    /// returns with nothing changed.
    /// </summary>
    private void InitAuctionItemTip(int nType)
    {
        m_AuctionItem = GameManager.gameManager.PlayerDataPool.TipAuctionItem;
        if (m_AuctionItem == null)
        {
            return;
        }

        ExChangeAuctionItem(m_AuctionItem);
        m_AuctionState = nType;

        // All three item controls are hidden first, so only the one for the current kind ends up
        // visible. If the BenYuan or JieYuan table row is missing, none is shown and the name
        // label keeps its old text.
        m_ItemCtrl.rootObj.SetActive(false);
        m_ItemCtrl_BenYuan.rootObj.SetActive(false);
        m_ItemCtrl_JieYuan.rootObj.SetActive(false);

        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            m_ItemCtrl.rootObj.SetActive(true);
            m_ItemCtrl.ChangeItem(m_AuctionItem_Normal);
            m_ItemName.text = m_AuctionItem_Normal.GetCommonItemTab.Name;
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            var tab = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_AuctionItem_BenYuan.Id);
            if (tab != null)
            {
                m_ItemCtrl_BenYuan.rootObj.SetActive(true);
                m_ItemCtrl_BenYuan.ChangeItem(m_AuctionItem_BenYuan);
                m_ItemName.text = tab.Name;
            }
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            var tab = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_AuctionItem_JieYuan.Id);
            if (tab != null)
            {
                m_ItemCtrl_JieYuan.rootObj.SetActive(true);
                m_ItemCtrl_JieYuan.ChangeItem(m_AuctionItem_JieYuan, true, false);
                m_ItemName.text = tab.Name;
            }
        }

        // Even states are the item layouts and odd states the equip layouts, and each pair shares
        // a title string. Any other value changes only the item display above.
        switch (nType)
        {
            case 0:
                {
                    m_TipTitle.text = StrDictionary.GetSimpleString(1662106);
                    InitItemStallOn();
                }
                break;
            case 1:
                {
                    m_TipTitle.text = StrDictionary.GetSimpleString(1662106);
                    InitEquipStallOn();
                }
                break;
            case 2:
                {
                    m_TipTitle.text = StrDictionary.GetSimpleString(1662107);
                    InitItemOnSell();
                }
                break;
            case 3:
                {
                    m_TipTitle.text = StrDictionary.GetSimpleString(1662107);
                    InitEquipOnSell();
                }
                break;
            case 4:
                {
                    m_TipTitle.text = StrDictionary.GetSimpleString(1662108);
                    InitItemSoldOut();
                }
                break;
            case 5:
                {
                    m_TipTitle.text = StrDictionary.GetSimpleString(1662108);
                    InitEquipSoldOut();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the guid of whichever typed field is set, checking Normal, then BenYuan, then
    /// JieYuan. Returns -1 when none is set; after ExChangeAuctionItem, at most one is set.
    /// </summary>
    private long GetGuid()
    {
        if (m_AuctionItem_Normal != null)
        {
            return m_AuctionItem_Normal.ItemGuid;
        }
        if (m_AuctionItem_BenYuan != null)
        {
            return m_AuctionItem_BenYuan.Guid;
        }
        if (m_AuctionItem_JieYuan != null)
        {
            return m_AuctionItem_JieYuan.Guid;
        }
        return -1;
    }

    /// <summary>
    /// Stall-on layout with count buttons. The count starts at the whole stack for Normal items or
    /// at 1 for the other kinds, both prices reset to 0, and the total label shows a prompt string
    /// until the keypad sets a value.
    /// </summary>
    private void InitItemStallOn()
    {
        m_StallOnRoot.SetActive(true);
        m_OnSellRoot.SetActive(false);
        m_SoldOutRoot.SetActive(false);

        m_CountAddBtn.SetActive(true);
        m_CountSubBtn.SetActive(true);
        m_CountMaxBtn.SetActive(true);

        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            m_ItemCount.text    = m_AuctionItem_Normal.ItemCount.ToString();
            m_nItemCount        = m_AuctionItem_Normal.ItemCount;
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            m_ItemCount.text    = "1";
            m_nItemCount        = 1;
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            m_ItemCount.text    = "1";
            m_nItemCount        = 1;
        }
        m_ItemPrice.text        = "0";
        m_nItemPrice            = 0;
        m_ItemTotalPrice.text   = StrDictionary.GetSimpleString(1662109);
        m_nItemTotalPrice       = 0;
    }

    /// <summary>
    /// Same as InitItemStallOn, except the count buttons are hidden, so the count stays at the full
    /// stack or 1 unless state-0 controls change it.
    /// </summary>
    private void InitEquipStallOn()
    {
        m_StallOnRoot.SetActive(true);
        m_OnSellRoot.SetActive(false);
        m_SoldOutRoot.SetActive(false);

        m_CountAddBtn.SetActive(false);
        m_CountSubBtn.SetActive(false);
        m_CountMaxBtn.SetActive(false);

        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            m_ItemCount.text    = m_AuctionItem_Normal.ItemCount.ToString();
            m_nItemCount        = m_AuctionItem_Normal.ItemCount;
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            m_ItemCount.text    = "1";
            m_nItemCount        = 1;
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            m_ItemCount.text    = "1";
            m_nItemCount        = 1;
        }
        m_ItemPrice.text        = "0";
        m_nItemPrice            = 0;
        m_ItemTotalPrice.text   = StrDictionary.GetSimpleString(1662109);
        m_nItemTotalPrice       = 0;
    }

    /// <summary>
    /// On-sell and sold-out layouts hide the count buttons and take count and prices from the
    /// cached server item through CalcPrice.
    /// </summary>
    private void InitItemOnSell()
    {
        m_StallOnRoot.SetActive(false);
        m_OnSellRoot.SetActive(true);
        m_SoldOutRoot.SetActive(false);

        m_CountAddBtn.SetActive(false);
        m_CountSubBtn.SetActive(false);
        m_CountMaxBtn.SetActive(false);

        CalcPrice();
    }

    /// <summary>
    /// Has the same effect as InitItemOnSell.
    /// </summary>
    private void InitEquipOnSell()
    {
        m_StallOnRoot.SetActive(false);
        m_OnSellRoot.SetActive(true);
        m_SoldOutRoot.SetActive(false);

        m_CountAddBtn.SetActive(false);
        m_CountSubBtn.SetActive(false);
        m_CountMaxBtn.SetActive(false);

        CalcPrice();
    }

    /// <summary>
    /// Differs from InitItemOnSell only in which root is active.
    /// </summary>
    private void InitItemSoldOut()
    {
        m_StallOnRoot.SetActive(false);
        m_OnSellRoot.SetActive(false);
        m_SoldOutRoot.SetActive(true);

        m_CountAddBtn.SetActive(false);
        m_CountSubBtn.SetActive(false);
        m_CountMaxBtn.SetActive(false);

        CalcPrice();
    }

    /// <summary>
    /// Has the same effect as InitItemSoldOut.
    /// </summary>
    private void InitEquipSoldOut()
    {
        m_StallOnRoot.SetActive(false);
        m_OnSellRoot.SetActive(false);
        m_SoldOutRoot.SetActive(true);

        m_CountAddBtn.SetActive(false);
        m_CountSubBtn.SetActive(false);
        m_CountMaxBtn.SetActive(false);

        CalcPrice();
    }
    #endregion



    /// <summary>
    /// Formats m_nItemPrice. Values below 1 show "&lt;1" (a total of 5 over a count of 10 gives
    /// 0.5). Values with a fractional part are cut to two decimals (10 / 3 shows 3.33). Whole
    /// values print without decimals (12 / 3 shows 4).
    /// </summary>
    private void SetOnePrice()
    {
        if (m_nItemPrice < 1)
        {
            m_ItemPrice.text = "<1";
        }
        else
        {
            if (m_nItemPrice.ToString().Contains("."))
            {
                m_ItemPrice.text = m_nItemPrice.ToString("f2");
            }
            else
            {
                m_ItemPrice.text = m_nItemPrice.ToString();
            }
        }
    }


    /// <summary>
    /// Raises the count by one and recomputes the unit price from the unchanged total. For example,
    /// a total of 100 going from count 4 to 5 moves the unit price from 25 to 20.
    /// </summary>
    public void AddBtnOnClick()
    {
        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            // The stop test is equality with the stack size, so the count must never pass
            // ItemCount; MaxBtnOnClick and ChoseNumBoard set it to at most that value.
            if (m_nItemCount == (int)m_AuctionItem_Normal.ItemCount)
            {
                MessageTipManager.ShowTips(3304); //最大道具数量
            }
            else
            {
                m_nItemCount++;
                m_ItemCount.text = m_nItemCount.ToString();
                m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
                SetOnePrice();
            }
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            // BenYuan and JieYuan counts stay at 1 in every layout, so this branch shows the limit
            // tip.
            if (m_nItemCount == 1)
            {
                MessageTipManager.ShowTips(3304);
            }
            else
            {
                m_nItemCount++;
                m_ItemCount.text = m_nItemCount.ToString();
                m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
                SetOnePrice();
            }
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            if (m_nItemCount == 1)
            {
                MessageTipManager.ShowTips(3304);
            }
            else
            {
                m_nItemCount++;
                m_ItemCount.text = m_nItemCount.ToString();
                m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
                SetOnePrice();
            }
        }
    }


    /// <summary>
    /// Lowers the count by one, with 1 as the floor. Dividing the same total by a smaller count
    /// raises the unit price, for example 100 over 4 becomes 100 over 3, about 33.33.
    /// </summary>
    public void SubBtnOnClick()
    {
        if (m_nItemCount == 1)
        {
            MessageTipManager.ShowTips(3305);
        }
        else
        {
            m_nItemCount--;
            m_ItemCount.text = m_nItemCount.ToString();
            m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
            SetOnePrice();
        }
    }


    /// <summary>
    /// Jumps to the largest allowed count and then recomputes the unit price. The largest count is
    /// the full stack for Normal items and 1 for the other kinds.
    /// </summary>
    public void MaxBtnOnClick()
    {
        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            m_nItemCount = (int)m_AuctionItem_Normal.ItemCount;
            m_ItemCount.text = m_nItemCount.ToString();
            m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
            SetOnePrice();
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            m_nItemCount = 1;
            m_ItemCount.text = m_nItemCount.ToString();
            m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
            SetOnePrice();
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            m_nItemCount = 1;
            m_ItemCount.text = m_nItemCount.ToString();
            m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
            SetOnePrice();
        }
    }


    /// <summary>
    /// Opens the keypad for the total price only in states 0, 1, 4 and 5. The keypad writes into
    /// the total label and starts from the current total.
    /// </summary>
    public void TotalPriceBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);//显示总价按钮音效

        if (m_AuctionState == 0 || m_AuctionState == 1 || m_AuctionState == 4 || m_AuctionState == 5)
        {
            // y 12 is the marker that ChoseNumBoard reads to send the keypad result to the total
            // price.
            m_NumBoard.rootTransform.localPosition = new Vector3(-108.0f, 12.0f, 0f);
            m_NumBoard.rootObj.SetActive(true);
            m_NumBoard.mLabel = m_ItemTotalPrice;
            m_NumBoard.Num = m_nItemTotalPrice;
        }
    }


    /// <summary>
    /// Opens the keypad for the count only in state 0, the one layout whose count buttons are
    /// shown. The sound plays whatever the state.
    /// </summary>
    public void ItemCountBtnOnClick()
    {
        if (m_AuctionState == 0)
        {
            // y 158 is not 12, so ChoseNumBoard treats the keypad result as a count.
            m_NumBoard.rootTransform.localPosition = new Vector3(-108.0f, 158.0f, 0);
            m_NumBoard.rootObj.SetActive(true);
            m_NumBoard.mLabel = m_ItemCount;
            m_NumBoard.Num = m_nItemCount;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }


    /// <summary>
    /// Keypad result handler. Normal counts are clamped to the range 1 to ItemCount, so 50 on a
    /// stack of 7 becomes 7 and 0 becomes 1. BenYuan counts always end at 1, and for JieYuan a
    /// count result leaves the count unchanged. In every case the unit price is recomputed from the
    /// resulting total and count.
    /// </summary>
    private void ChoseNumBoard(int nNum)
    {
        // The exact float comparison holds because TotalPriceBtnOnClick assigns this y from the
        // same literal.
        if (m_NumBoard.rootTransform.localPosition.y == 12.0f)
        {
            m_nItemTotalPrice = nNum;
            m_ItemTotalPrice.text = m_nItemTotalPrice.ToString();
        }
        else
        {
            if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
            {
                if (nNum >= (int)m_AuctionItem_Normal.ItemCount)
                {
                    nNum = (int)m_AuctionItem_Normal.ItemCount;
                }
                if (nNum <= 1)
                {
                    nNum = 1;
                }
                m_nItemCount = nNum;
                m_ItemCount.text = m_nItemCount.ToString();
            }
            else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
            {
                // After these two clamps, every value ends as 1.
                if (nNum >= 1)
                {
                    nNum = 1;
                }
                if (nNum <= 1)
                {
                    nNum = 1;
                }
                m_nItemCount = nNum;
                m_ItemCount.text = m_nItemCount.ToString();
            }
        }

        m_nItemPrice = ((float)m_nItemTotalPrice / (float)m_nItemCount);
        SetOnePrice();
    }


    /// <summary>
    /// Requires a total of at least 2; otherwise it plays a sound, shows a tip and keeps the panel
    /// open. On success it sends the typed item's guid, the selected count and the total with an
    /// empty password string, then closes the tip.
    /// </summary>
    public void StallOnBtnOnClick()
    {
        if (m_nItemTotalPrice < 2)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
            MessageTipManager.ShowTips(1662110);
        }
        else
        {
            if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
            {
                // Sends m_nItemCount, so only part of a stack is listed when the count was lowered
                // in state 0.
                AuctionItemOperator.StallOn(m_AuctionItem_Normal.ItemGuid, m_nItemCount, m_nItemTotalPrice, string.Empty);
            }
            else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
            {
                AuctionItemOperator.StallOn(m_AuctionItem_BenYuan.Guid, m_nItemCount, m_nItemTotalPrice, string.Empty);
            }
            else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
            {
                AuctionItemOperator.StallOn(m_AuctionItem_JieYuan.Guid, m_nItemCount, m_nItemTotalPrice, string.Empty);
            }
            CloseUIBtnOnClick();
        }
    }


    /// <summary>
    /// Password stall-on needs VipLvl 4 or higher and a total of at least 2. Instead of sending the
    /// request here, it hands the guid, count and total to the password dialog and leaves this tip
    /// open.
    /// </summary>
    public void PasswordBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        if (GameManager.gameManager.PlayerDataPool.VipLvl < 4)
        {
            MessageTipManager.ShowTips(1662111);
        }
        else
        {
            if (m_nItemTotalPrice < 2)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
                MessageTipManager.ShowTips(1662110);
            }
            else
            {
                // GetGuid replaces the per-kind branch used in StallOnBtnOnClick.
                TipAuctionPassword.OpenAuctionPasswordUI(GetGuid(), m_nItemCount, m_nItemTotalPrice, TipAuctionPassword.EAuctionPasswordType.Type_StallOn);
            }
        }
    }


    /// <summary>
    /// Re-lists an item at the current total, which must be at least 2. If the cached server item
    /// has a password, the password dialog takes its guid and item id from that cache and this tip
    /// stays open. Otherwise the request goes out directly from the typed item with an empty
    /// password and the tip closes.
    /// </summary>
    public void ReStallOnBtnOnClicl()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        if (m_nItemTotalPrice < 2)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
            MessageTipManager.ShowTips(1662110);
        }
        else
        {
            if (GameManager.gameManager.AuctionManager.CacheSMDAuctionItem.PasswordSpecified)
            {
                long itemGuid   = AuctionItemOperator.GetGuid(GameManager.gameManager.AuctionManager.CacheSMDAuctionItem);
                int itemId      = AuctionItemOperator.GetItemId(GameManager.gameManager.AuctionManager.CacheSMDAuctionItem);
                TipAuctionPassword.OpenAuctionPasswordUI(itemGuid, itemId, m_nItemTotalPrice, TipAuctionPassword.EAuctionPasswordType.Type_ReStallOn);
            }
            else
            {
                if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
                {
                    AuctionItemOperator.ReStallOn(m_AuctionItem_Normal.ItemGuid, m_AuctionItem_Normal.ItemId, m_nItemTotalPrice, string.Empty);
                }
                else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
                {
                    AuctionItemOperator.ReStallOn(m_AuctionItem_BenYuan.Guid, m_AuctionItem_BenYuan.Id, m_nItemTotalPrice, string.Empty);
                }
                else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
                {
                    AuctionItemOperator.ReStallOn(m_AuctionItem_JieYuan.Guid, m_AuctionItem_JieYuan.Id, m_nItemTotalPrice, string.Empty);
                }
                CloseUIBtnOnClick();
            }
        }
    }


    /// <summary>
    /// Withdraws the shown item by its guid, then closes the tip. When no kind matches, nothing is
    /// sent, but the tip still closes.
    /// </summary>
    public void StallOffBtnOnClick()
    {
        if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.Normal)
        {
            AuctionItemOperator.StallOff(m_AuctionItem_Normal.ItemGuid);
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.BenYuan)
        {
            AuctionItemOperator.StallOff(m_AuctionItem_BenYuan.Guid);
        }
        else if (GameManager.gameManager.AuctionManager.TipAuctionItemType == EAuctionItemType.JieYuan)
        {
            AuctionItemOperator.StallOff(m_AuctionItem_JieYuan.Guid);
        }
        CloseUIBtnOnClick();
    }


    /// <summary>
    /// Shared by both close buttons and by each handler that sends a request.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);// 关闭界面音效
        UIManager.CloseUI(260, true, false, null);
    }

    /// <summary>
    /// Tears down what Awake set up. It drops the refresh and keypad subscriptions first, then the
    /// enable and disable ones. It then clears the widget references and strips the click handlers
    /// from each button in the AttributeList; item references and price fields are left as they
    /// are.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DoTipEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DoTipDisable, HandleOnDisable);

        var am                      = rootObj.GetComponent<AttributeList>();
        List<UIButton> btnList      = am.m_lstUIButton;
        m_TipTitle = null;
        m_ItemCtrl_JieYuan = null;
        m_ItemCtrl_BenYuan = null;
        m_ItemCtrl = null;
        m_ItemName = null;
        m_ItemCount = null;
        m_ItemPrice = null;
        m_ItemTotalPrice = null;
        m_CountSubBtn = null;
        m_CountAddBtn = null;
        m_CountMaxBtn = null;
        m_NumBoard = null;
        m_StallOnRoot = null;
        m_OnSellRoot = null;
        m_SoldOutRoot = null;
        for (int i = 0; i < btnList.Count; i++)
        {
            Utils.RemoveButtonOnClickEnvent(btnList[i]);
        }

    }

}
