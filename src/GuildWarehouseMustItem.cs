/*
 * Drives a guild warehouse exchange window where the player picks how many units of one fixed item
 * to buy with guild money, then sends the request to the server. Awake binds widgets from the
 * attribute list by index and wires the buttons, then runs HandleOnEnable once and subscribes to
 * the warehouse open and close events. Each open recomputes the affordable maximum, resets the
 * count and subscribes to the keypad events, which HandleOnDisable removes. Every count change
 * from the buttons, keypad or exchange checks passes through UpdateItemNum, which clamps the value
 * and refreshes the three labels.
 */
using UnityEngine;
using Games.GlobeDefine;
using Shark;

public class GuildWarehouseMustItem : ComponentBase
{
    /// <summary>
    /// All public widget references are reassigned in Awake from the attribute list, so anything
    /// set on them beforehand is replaced.
    /// </summary>
    public UILabel   m_NeedWarehouseMoney ;  // 消耗的公会资金
    public UILabel   m_ItemNum ;             // 选择物品个数

    public UIItemCtrl m_ItemCtrl ;           // 物品的信息
    public UILabel   m_ItemName ;            // 物品的名字
    public UILabel   m_ItemInfo ;            // 物品的信息
    public GameObject m_keyBoard ;           // 小键盘
    public GameObject m_Sprite ;             // 小键盘背景
    public UILabel   m_HaveWarehouseMoney ;  // 公会资金

    public GameObject   m_AddBtn ;           // 添加的按钮
    public GameObject   m_SubBtn ;           // 减少的按钮
    public GameObject   m_MaxBtn ;           // 制造最大数量的按钮

    public GameObject   m_DuiHuanBtn ;       // 兑换按钮
    public GameObject   m_CloseBtn ;         // 关闭按钮
    public GameObject   m_InputBtn ;         // 小键盘按钮

    /// <summary>
    /// Kept between 0 and 999 by UpdateItemNum before it is shown.
    /// </summary>
    private int nItemNum ;                   // 物品数量
    private Shark.Tab_CommonItem vCommonItem ;       // 物品表数据
    /// <summary>
    /// While true, the next keypad digit replaces the shown count instead of being appended; it is
    /// set in Awake and each time the keypad opens.
    /// </summary>
    bool    bFlag ;                          // 判断是否是第一次选择的物品数量
    /// <summary>
    /// Whole units the guild money can pay for at 20000 each, computed on each open; e.g. 50000
    /// gives 2.
    /// </summary>
    private int nMaxNum ;                    // 最大的兑换数量


    public override  void Awake ()
    {
        bFlag = true ;
        nItemNum = 0 ;
        // The list must hold at least 14 objects in exactly this order, one index per widget.
        System.Collections.Generic.List<GameObject> list = GetAttrList().m_lstGameObj ;
        m_NeedWarehouseMoney  =  list[0].GetComponent<UILabel>();
        m_ItemNum  =  list[1].GetComponent<UILabel>();
        m_ItemCtrl  =  CheckAndAddComp<UIItemCtrl>(list[2] , true , null);
        m_ItemName  =  list[3].GetComponent<UILabel>();
        m_ItemInfo  =  list[4].GetComponent<UILabel>();
        m_keyBoard  =  list[5];
        m_Sprite  =  list[6];
        m_HaveWarehouseMoney  =  list[7].GetComponent<UILabel>();
        m_AddBtn  =  list[8];
        m_SubBtn  =  list[9];
        m_MaxBtn  =  list[10];
        m_DuiHuanBtn  =  list[11];
        m_CloseBtn  =  list[12];
        m_InputBtn  =  list[13];

        {
            // Holding the button repeats OnClickAdd through the repeat trigger, which the NGUI
            // press and release events drive; a plain click also reaches OnClickAddBtn.
            RepeatPressEventTrigger repeatPressTri1 = m_AddBtn . AddComponent<RepeatPressEventTrigger>();
            repeatPressTri1 . onPress.AddListener (OnClickAdd);
            UIEventTrigger trigger1 =  m_AddBtn . GetComponent<UIEventTrigger>();
            trigger1.onPress.Add (new EventDelegate (repeatPressTri1 . OnPointerDown));
            trigger1.onRelease.Add (new EventDelegate (repeatPressTri1 . OnPointerUp));
            UIEventListener.Get (m_AddBtn).onClick = OnClickAddBtn ;
        }

        {
            RepeatPressEventTrigger repeatPressTri1 = m_SubBtn . AddComponent<RepeatPressEventTrigger>();
            repeatPressTri1 . onPress.AddListener (OnClickSub);
            UIEventTrigger trigger1 =  m_SubBtn . GetComponent<UIEventTrigger>();
            trigger1.onPress.Add (new EventDelegate (repeatPressTri1 . OnPointerDown));
            trigger1.onRelease.Add (new EventDelegate (repeatPressTri1 . OnPointerUp));
            UIEventListener.Get (m_SubBtn).onClick = OnClickSubBtn ;
        }

        UIEventListener.Get (m_CloseBtn).onClick = OnClickClose ;
        UIEventListener.Get (m_MaxBtn).onClick = OnClickMax ;
        UIEventListener.Get (m_DuiHuanBtn).onClick = OnClickExchange ;
        UIEventListener.Get (m_InputBtn).onClick = OnClickKeyBoard ;
        // Awake runs the open handler once itself, then listens for later open and close events
        // that carry a window name.
        HandleOnEnable(rootObj . name) ;
        CEventManager.Instance.RegisterEvent<string>(EEventType.eGuildWarehouseOpen ,  HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.eGuildWarehouseClose ,  HandleOnDisable);
    }

    public void   HandleOnEnable(string str)
    {
        // Only an event whose name matches this window's object name is handled.
        if ( !IsEqualObjName(str) )
        {
            return ;
        }
        // Integer division drops any remainder of the guild money.
        nMaxNum = (int)(GameManager.gameManager.PlayerDataPool.GuildWarehouseMoney / 20000L);
        nItemNum = 1 ;
        Games.Item.CItem item = new Games.Item.CItem();
        item.ItemId = 103000096;
        m_ItemCtrl . ChangeItem (item);
        vCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(103000096);
        m_ItemName.text = vCommonItem.Name ;
        UIManager.SetLabel (m_ItemInfo, GetPopItemSummaryContent(vCommonItem)) ;
        UpdateItemNum();
        UIManager.CloseUI (78 , true);
        // These keypad subscriptions are removed by HandleOnDisable on the close event or in
        // Dispose.
        CEventManager.Instance.RegisterEvent<int , EKeyBoardType > (EEventType.EE_ShopBug_KeyboardClicked , GetBuyKeyBoardNum) ;
        CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.EE_ShopBug_BackspaceClicked  , BuyKeyBoardBack) ;
        CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.EE_ShopBug_SubmitClicked  , BuyKeyBoardSubmit) ;
    }

    public void   HandleOnDisable(string str)
    {
        if ( !IsEqualObjName(str) )
        {
            return ;
        }
        CEventManager.Instance.UnRegisterEvent<int , EKeyBoardType > (EEventType.EE_ShopBug_KeyboardClicked , GetBuyKeyBoardNum) ;
        CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.EE_ShopBug_BackspaceClicked  , BuyKeyBoardBack) ;
        CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.EE_ShopBug_SubmitClicked  , BuyKeyBoardSubmit) ;
    }

    public void   UpdateItemNum()
    {
        // Counts above 999 show as 999 and negatives as 0; the cost label is count times 20000,
        // e.g. 3 gives 60000.
        if (nItemNum > 999)
        {
            nItemNum = 999 ;
        }
        if (nItemNum < 0)
        {
            nItemNum = 0 ;
        }
        m_ItemNum.text = nItemNum . ToString();
        m_NeedWarehouseMoney . text = ( nItemNum * 20000 ).ToString();
        m_HaveWarehouseMoney.text = GameManager.gameManager.PlayerDataPool.GuildWarehouseMoney . ToString();
    }

    public void    OnClickKeyBoard(GameObject m_Go)
    {
        bFlag = true ;
        // A copy of the keypad template is placed under the background object; the keyboard type
        // is then set on the template's component.
        GameObject keyBoard = NGUITools.AddChild(m_Sprite , m_keyBoard , true);
        CheckAndAddComp<ShopKeyBoardUI >(keyBoard , true , null) ;
        CheckAndAddComp<ShopKeyBoardUI >(m_keyBoard , true , null).keyBoardType = EKeyBoardType.Shop_MoneyBuy ;
    }

    public void    GetBuyKeyBoardNum(int clickedKeyNum , EKeyBoardType keyBoardType)
    {
        // After the keypad opens, the first digit replaces the shown count: with "1" shown,
        // pressing 5 gives "5", then pressing 3 gives "53".
        if (bFlag)
        {
            m_ItemNum.text = "" ;
            bFlag = false ;
        }
        string str = m_ItemNum.text + clickedKeyNum ;
        // The digit is appended to the label text and parsed, so typing 9 after 999 gives 9999,
        // which UpdateItemNum cuts back to 999.
        nItemNum = int.Parse(str);
        UpdateItemNum() ;
    }

    public void    BuyKeyBoardSubmit(EKeyBoardType keyBoardType)
    {
        if (m_Sprite != null)
        {
            // Submit only removes the keypad copies; the count was already updated on each key.
            NGUITools.DestroyChildren(m_Sprite.transform);
        }
    }

    public void    BuyKeyBoardBack(EKeyBoardType keyBoardType)
    {
        // Backspace drops the last digit by integer division: 53 becomes 5, and 5 becomes 0.
        int num = nItemNum / 10;
        nItemNum = num ;
        UpdateItemNum();
    }

    public void    OnClickAddBtn(GameObject m_Go)
    {
        OnClickAdd();
    }

    public void    OnClickAdd()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // The upper step limit is the item's stack size from the table row loaded on open.
        if (nItemNum < vCommonItem.MaxStackSize )
        {
            nItemNum ++ ;
            UpdateItemNum();
        }
        else
        {
            //提示#{1621003}
            MessageTipManager.ShowTips((int)1621003) ;
        }

        UpdateItemNum() ;
    }

    public void    OnClickSubBtn(GameObject m_Go)
    {
        OnClickSub ();
    }

    public void    OnClickSub()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // The minus button never takes the count below 0.
        if (nItemNum > 0)
        {
            nItemNum  -- ;
            UpdateItemNum();
        }
    }

    public void    OnClickClose(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(233);
    }

    public void    OnClickExchange(GameObject m_Go)
    {
        // With no affordable units, the count resets to 1 and nothing is sent.
        if (nMaxNum == 0 )
        {
            //公会资金为0 ，不能够兑换
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1621002}")) ;
            nItemNum = 1 ;
            UpdateItemNum();
            return ;
        }
        // A count above the affordable maximum is lowered to it and must be confirmed with another
        // click.
        if (nMaxNum < nItemNum)
        {
            // 超过公会资金可兑换的最大数量
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1621001}" ,nMaxNum)) ;
            nItemNum = nMaxNum ;
            UpdateItemNum();
            return ;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The request carries the fixed item id and the chosen count; the window closes right
        // after sending.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeItemFromGuildWarehouse_Ask info = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeItemFromGuildWarehouse_Ask();
        info.EquipItemId = 103000096L;
        info.ItemNum = nItemNum ;
        NetworkSystem.Instance.SendMessage(info) ;
        OnClickClose(null);
    }

    public void    OnClickMax(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // Max uses the smaller of the affordable count and the stack size, e.g. 5 affordable and a
        // stack of 20 gives 5; if the count is already there, a tip is shown instead.
        if (nItemNum != System.Math.Min(nMaxNum , vCommonItem.MaxStackSize))
        {
            nItemNum = System.Math.Min(nMaxNum , vCommonItem.MaxStackSize);
        }
        else
        {
            MessageTipManager.ShowTips(11330);
        }
        UpdateItemNum();
    }

    ///////////////////////////////////////////////////////////////////////////////////////
    //获得物品的内容
    ////////////////////////////////////////////////////////////////////////////////////////
    private string  GetPopItemSummaryContent(Tab_CommonItem select_item )
    {
        // Prepares table tip text for the label by swapping one colour tag for another and turning
        // "#r" and literal backslash-n sequences into real line breaks.
        return select_item.Tips . Replace ("[43596b]" , "[C4C4C4]") . Replace ("#r" , "\n") . Replace ("\\n" , "\n");
    }


    public override void Dispose()
    {
        // Removes the keypad subscriptions by passing this window's own name, then drops the open
        // and close subscriptions made in Awake.
        HandleOnDisable (rootObj . name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.eGuildWarehouseOpen ,  HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.eGuildWarehouseClose ,  HandleOnDisable);
    }

}
