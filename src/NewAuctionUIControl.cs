/*
 * Drives the auction window's two tabs, a buy panel and a sale panel, and gives each panel its own
 * logic component at setup. Awake wires the references and runs the activate handler once with its
 * own root name. It then subscribes to the global activate and deactivate events, which both
 * handlers filter by object name. Tab switches go through BtnOnClick, which hides both panels and
 * shows one; on the buy side it also resolves a first-level auction class into the shared
 * AuctionManager cache and broadcasts the class list. An activation coroutine can preselect the
 * player's own class, but only while no jump to the sale tab has been recorded.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;

public class NewAuctionUIControl : ComponentBase
{
    #region BaseMethod
    /// <summary>
    /// References are read by position from the root's AttributeList, so the prefab's list order
    /// must match these indexes. Entries 6 and 7 are the tab buttons whose clicks go to BtnOnClick,
    /// and the first UIButton closes the window.
    /// </summary>
    void InitInspector()
    {
        AttributeList att = rootObj.GetComponent<AttributeList>();
        List<GameObject> gameObjects = att.m_lstGameObj;
        List<UIButton> btns = att.m_lstUIButton;

        m_WantBuyPanel = gameObjects[0];
        m_WantSalePanel = gameObjects[1];
        m_GoldItem = gameObjects[2];
        m_GoldItemRoot = gameObjects[3];
        m_BuyBtn = gameObjects[4].transform;
        m_SaleBtn = gameObjects[5].transform;

        btns[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));

        UIEventListener.Get(gameObjects[6].GetComponent<ProUIButton>().gameObject).onClick = BtnOnClick;
        UIEventListener.Get(gameObjects[7].GetComponent<ProUIButton>().gameObject).onClick = BtnOnClick;

        this.CheckAndAddComp<NewWantBuyLogic>(m_WantBuyPanel, true);
        this.CheckAndAddComp<NewWantSaleLogic>(m_WantSalePanel, true);
    }

    public override void Awake()
    {
        InitInspector();
        // The handler is called directly with the root's own name so that the first activation
        // takes effect even though the subscriptions are made only after this call.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.GeneralUIEvent_OnActivate, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.GeneralUIEvent_OnDisActivate, HandleOnDisable);

        // Start is called from here, so the gold display is built right after the wiring above.
        Start();
    }

    void Start()
    {
        // Instantiates the gold prefab under its root, then configures the UIMoneyOpt found among
        // the new children with the three currency types.
        NGUITools.AddChild(m_GoldItemRoot, m_GoldItem, true);
        m_GoldItemRoot.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(
                                MONEYTYPE.MONEYTYPE_GOLD,
                                MONEYTYPE.MONEYTYPE_SILVER,
                                MONEYTYPE.MONEYTYPE_COPPER);
    }

    void HandleOnEnable(string str)
    {
        // 只接受自己的监听事件
        if (!IsEqualObjName(str))
        {
            return;
        }
        // The jump subscription lasts only while the window is active and is removed in
        // HandleOnDisable, so JumpWantSaleUI cannot run for a hidden window.
        CEventManager.Instance.RegisterEvent<object, EAuctionItemType>(EEventType.WantSale_JumpMyUI, JumpWantSaleUI);
        // The coroutine waits until the end of the frame before it checks m_bIsJumpSaleUI, so a
        // jump handled earlier in the same frame can set the flag first.
        AddAndProcessCoroutine(SelectMyMenPai());
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Nothing in this class sets the flag back to false, so from this point on SelectMyMenPai
        // skips its preselection.
        m_bIsJumpSaleUI = true;
        CEventManager.Instance.UnRegisterEvent<object, EAuctionItemType>(EEventType.WantSale_JumpMyUI, JumpWantSaleUI);
    }

    protected void OnDestroy()
    {
        GameManager.gameManager.PlayerDataPool.IsAuctionTip = false;
    }

    void JumpWantSaleUI(object vItem, EAuctionItemType eType)
    {
        // The jump is marked before switching tabs, so a pending SelectMyMenPai does not pull the
        // view back to the buy tab.
        m_bIsJumpSaleUI = true;
        SetTabActive(m_SaleBtn, true);
        SetTabActive(m_BuyBtn, false);
        // BtnOnClick expects a child of a tab transform, hence GetChild(0). It repeats the tab
        // state set above and also shows the sale panel and requests the stall data.
        BtnOnClick(m_SaleBtn.GetChild(0).gameObject);
        CEventManager.Instance.FireEvent<EAuctionItemType>(EEventType.WantSale_Choose, eType);
        PopTip.Instance.ToPopAuctionItemTip(vItem, eType);
    }

    System.Collections.IEnumerator SelectMyMenPai()
    {
        yield return new WaitForEndOfFrame();
        if (false == m_bIsJumpSaleUI)
        {
            // Integer division by ten turns the job id into an auction class id. For example, 23
            // gives 2, and class 2 becomes the cached first item. If there is no row for that id,
            // nothing is selected.
            int nMenpai = GameManager.gameManager.PlayerDataPool.ChangeJobId / 10;
            Tab_AuctionClass tabAuction = DataInstance<Tab_AuctionClass>.Instance.GetDataById(nMenpai);
            if (null != tabAuction)
            {
                GameManager.gameManager.AuctionManager.CacheFirstItem = tabAuction;
                BtnOnClick(m_BuyBtn.GetChild(0).gameObject);
            }
        }
    }

    void GetFirstTypeList()
    {
        List<Tab_AuctionClass> nTmpFirstTypeList = new List<Tab_AuctionClass>();
        // Copies every row of the class table into a new list, in the dictionary's enumeration
        // order.
        System.Collections.IDictionaryEnumerator tmpEnumerator = DataInstance<Tab_AuctionClass>.Instance.GetData().GetEnumerator();
        while (tmpEnumerator.MoveNext())
        {
            nTmpFirstTypeList.Add(tmpEnumerator.Value as Tab_AuctionClass);
        }

        // Reads nTmpFirstData.ID, so SearchByChannel must run first to fill that field; BtnOnClick
        // calls them in that order.
        CEventManager.Instance.FireEvent<List<Tab_AuctionClass>, int>(EEventType.WantBuy_InitFirstType, nTmpFirstTypeList, nTmpFirstData.ID);
    }

    void SearchByChannel()
    {
        // Prefers the cached first class. When none is cached, it falls back to the class with ID
        // 1 and caches it so that later openings reuse it.
        nTmpFirstData = GameManager.gameManager.AuctionManager.CacheFirstItem;
        if (null == nTmpFirstData)
        {
            nTmpFirstData = DataInstance<Tab_AuctionClass>.Instance.GetDataById(1);
            GameManager.gameManager.AuctionManager.CacheFirstItem = nTmpFirstData;
        }
    }
    #endregion

    #region UIMethod
    void SetTabActive(Transform t, bool bActive)
    {
        // Each tab may have InactiveBtn and ActivityBtn children, which are shown in opposite
        // states; a missing child is skipped.
        Transform trans = t.Find("InactiveBtn");
        if (trans != null)
        {
            trans.gameObject.SetActive(!bActive);
        }
        trans = t.Find("ActivityBtn");
        if (trans != null)
        {
            trans.gameObject.SetActive(bActive);
        }
    }

    void SetAllPanelFalse()
    {
        m_WantBuyPanel.SetActive(false);
        m_WantSalePanel.SetActive(false);
    }

    public void BtnOnClick(GameObject vGo)
    {
        Debug.Log(vGo.transform.parent.name + "  is clicked");
        // Listeners sit on each tab's child, so the comparison below uses the parent. A GameObject
        // whose parent is neither tab only hides both panels.
        vGo = vGo.transform.parent.gameObject;
        SetAllPanelFalse();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (vGo.transform == m_BuyBtn)
        {
            SetTabActive(m_SaleBtn, false);
            SetTabActive(m_BuyBtn, true);
            m_WantBuyPanel.SetActive(true);
            // Every switch to the buy tab resets the search channel to Normal before it resolves
            // the first class and broadcasts the list.
            GameManager.gameManager.AuctionManager.CacheSearchChannel = EAuctionChannel.Normal;
            SearchByChannel();
            GetFirstTypeList();
        }
        else if (vGo.transform == m_SaleBtn)
        {
            SetTabActive(m_SaleBtn, true);
            SetTabActive(m_BuyBtn, false);
            m_WantSalePanel.SetActive(true);
            GameManager.gameManager.AuctionManager.GetUserStall();
        }
    }

    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI((int)eUIID.Auction);
    }
    #endregion

    #region UILiener
    #endregion

    /// <summary>
    /// Passes the root's own name so the name check in HandleOnDisable passes and the jump
    /// subscription is removed. It then drops the global subscriptions, the references and the
    /// close-button handler, and finally clears the auction tip flag through OnDestroy.
    /// </summary>
    public override void Dispose()
    {
        //处理关闭
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.GeneralUIEvent_OnActivate, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.GeneralUIEvent_OnDisActivate, HandleOnDisable);
        m_WantBuyPanel = null;
        m_WantSalePanel = null;
        m_GoldItem = null;
        m_GoldItemRoot = null;
        m_BuyBtn = null;
        m_SaleBtn = null;
        rootObj.GetComponent<AttributeList>().m_lstUIButton[0].onClick.Clear();
        OnDestroy();
    }

    GameObject m_WantBuyPanel;//求购界面
    GameObject m_WantSalePanel;//出售界面

    GameObject m_GoldItem;//预制体
    GameObject m_GoldItemRoot;//预制体的父节点
    Transform m_BuyBtn;
    Transform m_SaleBtn;

    Tab_AuctionClass nTmpFirstData;

    bool m_bIsJumpSaleUI = false;
}
