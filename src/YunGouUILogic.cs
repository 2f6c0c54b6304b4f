/*
 * Builds and refreshes a two-panel activity window: a buy panel with stock counts, the daily
 * purchase count and scrolling names, and a claim panel with winners, the player's rewards and a
 * countdown to the end of the day. Awake resolves every widget from the root's AttributeList by
 * fixed index. It then fills a panel from cached server data and registers handlers for the init,
 * buy and claim replies. Button clicks send CG_YunGou_Ask requests that differ only in OptType,
 * and the matching GC_YunGou_Ret reply rebuilds or refreshes a panel. Each frame, Update plays
 * queued "+1" effects, scrolls names through a label pool and ticks the countdown. Pooled objects
 * move between an idle list and an active list, and tween-finished callbacks return the oldest
 * active one.
 */
using Shark;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;

using Games.Item;

using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

using ixlavo.hotfix;

using UnityEngine;

public class YunGouUILogic : ComponentBase
{
    public GameObject m_BuyPanel;           //购买面板
    public GameObject m_GetGiftPanel;       //领取面板
    public UILabel m_JoinCount;             //参与人数
    public UILabel m_ResidueCount;          //剩余数量
    public UILabel m_SellCount;             //出售数量
    public UILabel m_BuyPrice;              //购买价格
    public UIItemCtrl m_BuyBigGiftCtrl;     //购买礼包icon
    public UIItemCtrl m_BuyBigGiftCtrl2;    //购买礼包icon
    public UIGrid m_BuyGrid;                //购买Item加载父类
    /// <summary>
    /// Template cloned under both reward grids; its first child receives the UIItemCtrl that shows
    /// each item.
    /// </summary>
    public GameObject m_YunGouGiftItemObj;  
    public GameObject m_BuyBtn;             //购买按钮
    public GameObject m_BuyDoneBtn;         //购买完成按钮
    public UILabel m_BuyCount;              //购买数量
    public GameObject m_BuyNameRoot;        //购买路过的参与者根节点
    public UILabel m_GiftPrice;
    public UIGrid m_AfterGrid;              //最下购买奖励的GRID
    public UIItemCtrl m_GiftBigGiftCtrl;    //领取礼包icon
    public UIItemCtrl m_GiftBigGiftCtrl2;   //领取礼包icon
    public UILabel m_ActivityTime;          //活动时间
    public UIGrid m_GiftGrid;               //购买Item加载父类
    public UIGrid m_NameGrid;               //领奖玩家根节点
    public GameObject m_NoOpenNotice;       //未开奖提示
    public GameObject m_GetBtn;             //领取按钮
    public GameObject m_GetDoneBtn;         //领取完成按钮
    public UILabel m_BaoDiDesc;             //奖励描述
    public UILabel m_DoneLabel;             //总计文字描述
    public GameObject m_Effect1;
    public GameObject m_Effect2;
    public UILabel m_GiftNum;               //领取金额滚动显示
    //缓存购买数量Effect

    private Queue<GameObject> m_TweenCacheQue4PlayerName;
    /// <summary>
    /// Holds the children of attribute object 29; each child's TweenPosition finish callback is
    /// RecycleEffectItem, set while the queue is filled.
    /// </summary>
    private Queue<GameObject> m_TweenCacheQue4AddEff;

    //可视的列表购买名单
    private List<string> m_UsingNameStrList = new List<string>();
    /// <summary>
    /// Names now scrolling, kept in the same order as m_ActiveNameList, so index 0 of both lists
    /// describes the same label.
    /// </summary>
    private List<string> m_ActiveNameStrList = new List<string>();
    /// <summary>
    /// Idle name labels, seeded from m_NameList in Awake; DisplayNameList takes from the front and
    /// RecycleNameItem appends to the back.
    /// </summary>
    private List<GameObject> m_UsingNameList = new List<GameObject>();    
    private List<GameObject> m_ActiveNameList = new List<GameObject>();

    /// <summary>
    /// Idle "+1" effect objects, seeded from m_EffectList in Awake and handed out front-first by
    /// DisplayEffect.
    /// </summary>
    private List<GameObject> m_UsingEffectList = new List<GameObject>();
    /// <summary>
    /// Effects now tweening, oldest first; RecycleEffectItem always returns index 0.
    /// </summary>
    private List<GameObject> m_ActiveEffectList = new List<GameObject>();

    /// <summary>
    /// Objects cloned under m_BuyGrid, kept so the next InitBuyPanel call can destroy them before
    /// adding new ones.
    /// </summary>
    private List<GameObject> m_BuyGridItems = new List<GameObject>();
    private List<GameObject> m_GiftGridItems = new List<GameObject>();

    //购买名单列表
    public List<GameObject> m_NameList;

    //刷新时间要求5s
    private float m_TotalTime_Name = 0f;

    //购买时的+1Effect列表
    public List<GameObject> m_EffectList;

    /// <summary>
    /// Purchases still waiting for their "+1" effect. Buy replies add to it and DisplayEffect takes
    /// one per 0.2 s tick.
    /// </summary>
    private int m_BuyAddEffectCount = 0;

    /// <summary>
    /// Frame time gathered since the last effect tick; it is reset to 0 each time it passes 0.2 s.
    /// </summary>
    private float m_TotalTime;

    /// <summary>
    /// The order matters: widgets must be resolved before InitYunGou writes to them, and the reply
    /// handlers are registered last so the window can be refreshed by later server messages.
    /// </summary>
    public override void Awake()
    {        
        InitAttrbutes();

        if (m_EffectList != null && m_EffectList.Count > 0)
        {
            m_UsingEffectList.AddRange(m_EffectList);
        }

        if (m_NameList != null && m_NameList.Count > 0)
        {
            m_UsingNameList.AddRange(m_NameList);
        }

        // Fills the window at once from the last reply the player data pool kept, without waiting
        // for a new server message.
        if (GameManager.gameManager.PlayerDataPool.CacheYunGouData != null)
        {
            this.InitYunGou(GameManager.gameManager.PlayerDataPool.CacheYunGouData);
        }

        // Registers the reply handlers directly with this window's own root name, so no enable
        // event is needed on first open.
        this.OnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.YunGou_Enable, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.YunGou_Disable, OnDisable);
    }
    private void InitAttrbutes()
    {      
        if (m_TweenCacheQue4PlayerName == null)
        {
            m_TweenCacheQue4PlayerName = new Queue<GameObject>();
        }

        
        if (m_TweenCacheQue4AddEff == null)
        {
            m_TweenCacheQue4AddEff = new Queue<GameObject>();
        }

        // Widgets are looked up by fixed index, so m_lstGameObj needs at least 30 entries (indices
        // 0–29) and m_lstUIButton at least 5, in the order the prefab defines.
        AttributeList attrList = this.rootObj.GetComponent<AttributeList>();
        List<GameObject> goList = attrList.m_lstGameObj;

        m_BuyPanel = goList[0];
        m_GetGiftPanel = goList[1];
        m_JoinCount = goList[2].GetComponent<UILabel>();
        m_ResidueCount = goList[3].GetComponent<UILabel>();
        m_SellCount = goList[4].GetComponent<UILabel>();
        m_BuyPrice = goList[5].GetComponent<UILabel>();
        m_BuyBigGiftCtrl = this.CheckAndAddComp<UIItemCtrl>(goList[6]);
        m_BuyBigGiftCtrl2 = this.CheckAndAddComp<UIItemCtrl>(goList[7]);
        m_BuyGrid = goList[8].GetComponent<UIGrid>();
        m_YunGouGiftItemObj = goList[9];
        m_BuyBtn = goList[10];
        m_BuyDoneBtn = goList[11];
        m_BuyCount = goList[12].GetComponent<UILabel>();
        m_BuyNameRoot = goList[13];

        // Every child of the name root must carry a TweenPosition; its finish callback returns the
        // label to the idle pool through RecycleNameItem.
        for (int i = 0; i < m_BuyNameRoot.transform.childCount; i++)
        {
            GameObject NameItem = m_BuyNameRoot.transform.GetChild(i).gameObject;
            m_TweenCacheQue4PlayerName.Enqueue(NameItem);
            NameItem.GetComponent<TweenPosition>().SetOnFinished(RecycleNameItem);  
        }            

        m_GiftPrice = goList[14].GetComponent<UILabel>();
        m_AfterGrid = goList[15].GetComponent<UIGrid>();
        m_GiftBigGiftCtrl = this.CheckAndAddComp<UIItemCtrl>(goList[16]);
        m_GiftBigGiftCtrl2 = this.CheckAndAddComp<UIItemCtrl>(goList[17]);
        m_ActivityTime = goList[18].GetComponent<UILabel>();
        m_GiftGrid = goList[19].GetComponent<UIGrid>();
        m_NameGrid = goList[20].GetComponent<UIGrid>();
        m_NoOpenNotice = goList[21];
        m_GetBtn = goList[22];
        m_GetDoneBtn = goList[23];
        m_BaoDiDesc = goList[24].GetComponent<UILabel>();
        m_DoneLabel = goList[25].GetComponent<UILabel>();
        m_Effect1 = goList[26];
        m_Effect2 = goList[27];
        m_GiftNum = goList[28].GetComponent<UILabel>();

        // Every child of attribute object 29 must carry a TweenPosition; when its tween ends,
        // RecycleEffectItem returns the oldest active effect.
        for (int i = 0; i < goList[29].transform.childCount; i++)
        {
            GameObject AddEffectItem = goList[29].transform.GetChild(i).gameObject;
            m_TweenCacheQue4AddEff.Enqueue(AddEffectItem);
            AddEffectItem.GetComponent<TweenPosition>().SetOnFinished(RecycleEffectItem);
        }
  
        // Button mapping: 0 closes, 1 asks for the last-period record, 2 opens help, 3 buys and 4
        // claims.
        List<UIButton> buttons = attrList.m_lstUIButton;
        Utils.RegistButtonOnClickEnvent(buttons[0], this.CloseUIBtnOnClick);
        Utils.RegistButtonOnClickEnvent(buttons[1], this.GetLastBtnOnClick);
        Utils.RegistButtonOnClickEnvent(buttons[2], this.HelpBtnOnClick);
        Utils.RegistButtonOnClickEnvent(buttons[3], this.BuyBtnOnClick);
        Utils.RegistButtonOnClickEnvent(buttons[4], this.GetBtnOnClick);                  
    }

    /// <summary>
    /// Effects and names advance every frame on both panels, but FixedUpdate only ticks the
    /// countdown while the claim panel is active.
    /// </summary>
    public override void Update()
    {
        this.UpdateBuyEffect();
        this.UpdateNameList();

        FixedUpdate();
    }

    /// <summary>
    /// This is an ordinary private method called from Update, so it runs once per frame after the
    /// effect and name updates.
    /// </summary>
    private void FixedUpdate()
    {
        if (m_GetGiftPanel.activeSelf)
        {
            this.UpdateTimeLimit();
        }
    }

    /// <summary>
    /// The enable and disable events carry a name; when IsEqualObjName rejects it, the call returns
    /// before any registration.
    /// </summary>
    private void OnEnable(string s)
    {
        if (IsEqualObjName(s))
        {
        }
        else
        {
            return;
        }
       
        CEventManager.Instance.RegisterEvent<GC_YunGou_Ret>(EEventType.YunGou_Init, this.InitYunGou);
        CEventManager.Instance.RegisterEvent<GC_YunGou_Ret>(EEventType.YunGou_Buy_Ret, this.UpdateBuyYunGou);
        CEventManager.Instance.RegisterEvent<GC_YunGou_Ret>(EEventType.YunGou_Get_Ret, this.UpdateGetYunGou);
    }

    private void OnDisable(string s)
    {
        if (IsEqualObjName(s))
        {
        }
        else
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<GC_YunGou_Ret>(EEventType.YunGou_Init, this.InitYunGou);
        CEventManager.Instance.UnRegisterEvent<GC_YunGou_Ret>(EEventType.YunGou_Buy_Ret, this.UpdateBuyYunGou);
        CEventManager.Instance.UnRegisterEvent<GC_YunGou_Ret>(EEventType.YunGou_Get_Ret, this.UpdateGetYunGou);
    }

    /// <summary>
    /// Unregisters the reply handlers through OnDisable with the window's own name, then removes
    /// the enable and disable listeners added in Awake.
    /// </summary>
    public override void Dispose()
    {
        this.OnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.YunGou_Enable, this.OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.YunGou_Disable, this.OnDisable);
    }

    //初始化走购买或者领取面板
    private void InitYunGou(GC_YunGou_Ret vMsg)
    {
        // When TimeCheckHelp reports the daily trigger for the value 2100 as reached, the claim
        // panel is built; otherwise the buy panel is. The same message feeds both.
        if(TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryDay, 2100))
        {
            this.InitGetGiftPanel(vMsg);
        }
        else
        {
            this.InitBuyPanel(vMsg);
        }
    }

    //初始化购买面板
    private void InitBuyPanel(GC_YunGou_Ret vMsg)
    {        
        m_BuyPanel.SetActive(true);
        m_GetGiftPanel.SetActive(false);

        // The table row is chosen by how many days have passed since the activity start; without a
        // row, nothing on the panel is filled.
        Tab_YunGou data = GetBaoDiYunGouGift();
        if (data != null)
        {
            m_JoinCount.text = vMsg.JoinCount + "";
            m_ResidueCount.text = vMsg.YunGouTotalCount + "";

            // The sold count is 400 minus the remaining stock: with 150 left, 250 is shown.
            m_SellCount.text = (400 - vMsg.YunGouTotalCount).ToString();
            m_BuyPrice.text = data.Price;

            // Selects the reward for the player's job: ChangeJobId 23 gives 23 / 10 - 1 = 1, so
            // RewardByJobList[1]. A ChangeJobId below 10 gives index -1.
            int jobid = (GameManager.gameManager.PlayerDataPool.ChangeJobId / 10) - 1;
            int giftid = data.RewardByJobList[jobid];

            CItem itemMsg = new CItem();
            itemMsg.ItemId = giftid;
            itemMsg.ItemShowGetPath = false;
            m_BuyBigGiftCtrl.ChangeItem(itemMsg);
            m_BuyBigGiftCtrl.SetShowGetWay(false);
            m_BuyBigGiftCtrl.m_ShowGetPath = false;

            m_BuyBigGiftCtrl2.ChangeItem(itemMsg);
            m_BuyBigGiftCtrl2.SetShowGetWay(false);
            m_BuyBigGiftCtrl2.m_ShowGetPath = false;


            
            // Items from an earlier call are removed before the reward items are added under the
            // grid.
            ClearGridItems(m_BuyGridItems);
            // RewardList and RewardNumList are read pairwise by index, so RewardNumList must be at
            // least as long as RewardList.
            for (int i = 0; i < data.RewardList.Count; i++)
            {
                GameObject obj = NGUITools.AddChild(m_BuyGrid.gameObject, m_YunGouGiftItemObj);
                m_BuyGridItems.Add(obj);
                UIItemCtrl giftCtrl = this.CheckAndAddComp<UIItemCtrl>(obj.transform.GetChild(0).gameObject);

                CItem itemMsg101 = new CItem();
                itemMsg101.ItemId = data.RewardList[i];
                itemMsg101.ItemCount = data.RewardNumList[i];

                giftCtrl.ChangeItem(itemMsg101);
                giftCtrl.SetShowGetWay(false);
                giftCtrl.m_ShowGetPath = false;
            }
            m_BuyGrid.Reposition();

            // Names are appended rather than replaced, so each call adds the reply's whole
            // NameList to the scroll rotation again.
            m_UsingNameStrList.AddRange(vMsg.NameList);
            // The scrolling area appears only when there are at least two names; with one or none
            // it is hidden, and DisplayNameList then does nothing.
            if (vMsg.NameList.Count > 1)
            {
                m_BuyNameRoot.SetActive(true);
            }
            else
            {
                m_BuyNameRoot.SetActive(false);
            }

            int LeftCount = 0;
            // The mission value packs two numbers. time / 1000 is checked against the daily
            // refresh, and the last three digits are today's purchase count. For 1234567, 1234 is
            // checked and 567 is the count. If CheckRefreshTime returns a different value, the
            // count is treated as 0.
            int time = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YunGouBuyCount);
            int resetTime = TimeCheckHelp.CheckRefreshTime(time / 1000, ERefreshType.EDayRefresh);
            if (time / 1000 != resetTime)
            {
                LeftCount = 0;
            }
            else
            {
                LeftCount = (time % 1000);
            }                

            m_BuyCount.text = LeftCount.ToString();

            // Row 10 of Tab_VIPLimit holds the daily purchase limit per VIP level; if it is
            // missing, the buttons keep their previous state.
            Tab_VIPLimit TotalCount = Shark.DataInstance<Tab_VIPLimit>.Instance.GetDataById(10);
            if (TotalCount != null)
            {
                // VIPList is indexed directly by VipLvl, so it needs an entry for every level the
                // player can have.
                int TotalBuyCount = TotalCount.VIPList[GameManager.gameManager.PlayerDataPool.VipLvl];
                
                // Buying stays open while the count is under the limit or the 1800 time trigger
                // has fired. Below VIP level 9 it also stays open at the limit. Otherwise the
                // buttons are left as they were.
                if ((LeftCount < TotalBuyCount) || TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryDay, 1800))
                {
                    m_BuyBtn.SetActive(true);
                    m_BuyDoneBtn.SetActive(false);
                }
                else if(GameManager.gameManager.PlayerDataPool.VipLvl < 9)
                {
                    m_BuyBtn.SetActive(true);
                    m_BuyDoneBtn.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("表 Tab_VIPLimit ID 为 10 的数据不存在请严格检查配表！");
            }

            // Sold-out stock overrides every branch above and shows the done button.
            if (vMsg.YunGouTotalCount <= 0)
            {
                m_BuyBtn.SetActive(false);
                m_BuyDoneBtn.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("GetBaoDiYunGouGift is Null");
        }
    }

    //初始化领取面板
    private void InitGetGiftPanel(GC_YunGou_Ret vMsg)
    {
        m_BuyPanel.SetActive(false);
        m_GetGiftPanel.SetActive(true);
               
        Tab_YunGou data = GetBaoDiYunGouGift();
        if (data != null)
        {
            m_GiftPrice.text = data.Price;

            int jobid = (GameManager.gameManager.PlayerDataPool.ChangeJobId / 10) - 1;
            int giftid = data.RewardByJobList[jobid];

            CItem itemMsg = new CItem();
            itemMsg.ItemId = giftid;
            itemMsg.ItemShowGetPath = false;

            m_GiftBigGiftCtrl.ChangeItem(itemMsg);
            m_GiftBigGiftCtrl.m_ShowGetPath = false;
            m_GiftBigGiftCtrl.SetShowGetWay(false);

            m_GiftBigGiftCtrl2.ChangeItem(itemMsg);
            m_GiftBigGiftCtrl2.m_ShowGetPath = false;
            m_GiftBigGiftCtrl2.SetShowGetWay(false);

            bool IsOpen = false;
            int NameCount = 1;

            // Four cases: no winners shows the not-open notice. One winner with stock at 0 or
            // below shows one row marked X2; with stock left, one row marked X1. Two or more
            // winners with stock at 0 or below show two X1 rows; with stock left, only the first
            // row.
            List<SMDYunGouPlayerData> WinnerData = vMsg.BigGiftWinners;
            if (WinnerData.Count == 0)
            {
                IsOpen = false;
                m_NoOpenNotice.SetActive(true);
                m_NameGrid.gameObject.SetActive(false);
            }
            else if (WinnerData.Count == 1)
            {
                IsOpen = true;
                m_NoOpenNotice.SetActive(false);
                m_NameGrid.gameObject.SetActive(true);

                // With one winner and nothing remaining, the one row stands for both shares, so
                // NameCount is 2 even though child 1 is hidden.
                if (vMsg.YunGouTotalCount <= 0)
                {
                    m_NameGrid.transform.GetChild(1).gameObject.SetActive(false);
                    m_NameGrid.transform.GetChild(0).Find("Name").GetComponent<UILabel>().text = WinnerData[0].UserName;
                    m_NameGrid.transform.GetChild(0).Find("Count").GetComponent<UILabel>().text = "X2";
                    m_GiftNum.text = StrDictionary.GetSimpleString(1662471);
                    NameCount = 2;
                }
                else
                {
                    m_NameGrid.transform.GetChild(1).gameObject.SetActive(false);
                    m_NameGrid.transform.GetChild(0).Find("Name").GetComponent<UILabel>().text = WinnerData[0].UserName;
                    m_NameGrid.transform.GetChild(0).Find("Count").GetComponent<UILabel>().text = "X1";
                    m_GiftNum.text = StrDictionary.GetSimpleString(1662472);
                    NameCount = 1;
                }

            }
            else
            {
                IsOpen = true;
                m_NoOpenNotice.SetActive(false);
                m_NameGrid.gameObject.SetActive(true);

                if (vMsg.YunGouTotalCount <= 0)
                {
                    m_NameGrid.transform.GetChild(0).Find("Name").GetComponent<UILabel>().text = WinnerData[0].UserName;
                    m_NameGrid.transform.GetChild(0).Find("Count").GetComponent<UILabel>().text = "X1";
                    m_NameGrid.transform.GetChild(1).Find("Name").GetComponent<UILabel>().text = WinnerData[1].UserName;
                    m_NameGrid.transform.GetChild(1).Find("Count").GetComponent<UILabel>().text = "X1";
                    m_GiftNum.text = StrDictionary.GetSimpleString(1662471);
                    NameCount = 2;
                }
                else
                {
                    m_NameGrid.transform.GetChild(1).gameObject.SetActive(false);
                    m_NameGrid.transform.GetChild(0).Find("Name").GetComponent<UILabel>().text = WinnerData[0].UserName;
                    m_NameGrid.transform.GetChild(0).Find("Count").GetComponent<UILabel>().text = "X1";
                    m_GiftNum.text = StrDictionary.GetSimpleString(1662472);
                    NameCount = 1;
                }
            }

            // NameCount 1 hides the second entry of the lower reward grid before layout; NameCount
            // 2 lays out the grid as it stands.
            if (NameCount == 1)
            {
                m_AfterGrid.GetChild(1).gameObject.SetActive(false);
                m_AfterGrid.Reposition();
            }
            else
            {
                m_AfterGrid.Reposition();
            }

            // Old reward clones are destroyed first, so repeated init replies do not stack items
            // in the grid.
            ClearGridItems(m_GiftGridItems);
            if (IsOpen)
            {
                m_DoneLabel.text = StrDictionary.GetSimpleString(1662473);
                // With the player's own result present, the real items and counts are shown.
                // CurItemCount is read by the same index as CurItemId, so it must be at least as
                // long.
                if (vMsg.MySelfGiftData != null)
                {
                    m_BaoDiDesc.text = StrDictionary.GetSimpleString(1662474);
                    List<int> ItemList = vMsg.MySelfGiftData.CurItemId;
                    List<int> ItemCount = vMsg.MySelfGiftData.CurItemCount;
                    for (int i = 0; i < ItemList.Count; i++)
                    {
                        GameObject obj = NGUITools.AddChild(m_GiftGrid.gameObject, m_YunGouGiftItemObj);
                        m_GiftGridItems.Add(obj);
                        UIItemCtrl giftCtrl = this.CheckAndAddComp<UIItemCtrl>(obj.transform.GetChild(0).gameObject);

                        CItem itemMsg101 = new CItem();
                        itemMsg101.ItemId = ItemList[i];
                        itemMsg101.ItemCount = ItemCount[i];
                        itemMsg101.ItemShowGetPath = false;
                        giftCtrl.ChangeItem(itemMsg101);
                        giftCtrl.m_ShowGetPath = false;
                        giftCtrl.SetShowGetWay(false);
                    }
                }
                else
                {
                    // Without a personal result, the table rewards are shown masked with a count
                    // of "0", the same as before the draw.
                    m_BaoDiDesc.text = StrDictionary.GetSimpleString(1662475);                   
                    
                    for (int i = 0; i < data.RewardList.Count; i++)
                    {
                        GameObject obj = NGUITools.AddChild(m_GiftGrid.gameObject, m_YunGouGiftItemObj);
                        m_GiftGridItems.Add(obj);
                        UIItemCtrl giftCtrl = this.CheckAndAddComp<UIItemCtrl>(obj.transform.GetChild(0).gameObject);

                        CItem itemMsg101 = new CItem();
                        itemMsg101.ItemId = data.RewardList[i];
                        itemMsg101.ItemShowGetPath = false;

                        giftCtrl.ChangeItem(itemMsg101);
                        giftCtrl.m_ShowGetPath = false;
                        giftCtrl.SetShowGetWay(false);
                        giftCtrl.SetCountLabel("0");
                        giftCtrl.SetMask(true);                        
                    }
                }
                m_GiftGrid.Reposition();
            }
            else
            {
                m_DoneLabel.text = StrDictionary.GetSimpleString(1662473);
                m_BaoDiDesc.text = StrDictionary.GetSimpleString(1662475);
                for (int i = 0; i < data.RewardList.Count; i++)
                {
                    GameObject obj = NGUITools.AddChild(m_GiftGrid.gameObject, m_YunGouGiftItemObj);
                    m_GiftGridItems.Add(obj);
                    UIItemCtrl giftCtrl = this.CheckAndAddComp<UIItemCtrl>(obj.transform.GetChild(0).gameObject);

                    CItem itemMsg102 = new CItem();
                    itemMsg102.ItemId = data.RewardList[i];
                    itemMsg102.ItemShowGetPath = false;

                    giftCtrl.ChangeItem(itemMsg102);
                    giftCtrl.m_ShowGetPath = false;
                    giftCtrl.SetShowGetWay(false);
                    giftCtrl.SetCountLabel("0");
                    giftCtrl.SetMask(true);
                }
                m_GiftGrid.Reposition();
            }
            

            // The get button appears only when no claim has succeeded yet, the draw is open, the
            // player has a result and IsGet is false; every other case shows the done button.
            if (!vMsg.IsGetSuccess)
            {
                if (IsOpen)
                {
                    if (vMsg.MySelfGiftData != null)
                    {
                        if (vMsg.MySelfGiftData.IsGet)
                        {
                            m_GetBtn.SetActive(false);
                            m_GetDoneBtn.SetActive(true);
                        }
                        else
                        {
                            m_GetBtn.SetActive(true);
                            m_GetDoneBtn.SetActive(false);
                        }
                    }
                    else
                    {
                        m_GetBtn.SetActive(false);
                        m_GetDoneBtn.SetActive(true);
                    }
                }
                else
                {
                     m_GetBtn.SetActive(false);
                     m_GetDoneBtn.SetActive(true);
                }
            }
            else
            {
                m_GetBtn.SetActive(false);
                m_GetDoneBtn.SetActive(true);
            }
        }
    }

    //购买成功发包后返回需要刷新列表
    private void UpdateBuyYunGou(GC_YunGou_Ret vMsg)
    {
        // Only a reply with stock left queues a "+1" effect; a sold-out reply shows a tip instead.
        // The counts below are refreshed either way.
        if (vMsg.YunGouTotalCount > 0)
        {
            m_BuyAddEffectCount++;
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662476));
        }

        m_JoinCount.text = vMsg.JoinCount + "";
        m_ResidueCount.text = vMsg.YunGouTotalCount + "";
        m_SellCount.text = (400 - vMsg.YunGouTotalCount).ToString();

        // Uses the same packed-count decoding and button rules as InitBuyPanel, so the two must
        // change together.
        int LeftCount = 0;
        int time = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YunGouBuyCount);
        int resetTime = TimeCheckHelp.CheckRefreshTime(time / 1000, ERefreshType.EDayRefresh);
        if (time / 1000 != resetTime)
        {
            LeftCount = 0;
        }
        else
        {
            LeftCount = (time % 1000);
        }      

        m_BuyCount.text = LeftCount.ToString();

        Tab_VIPLimit TotalCount = Shark.DataInstance<Tab_VIPLimit>.Instance.GetDataById(10);
        if (TotalCount != null)
        {
            int TotalBuyCount = TotalCount.VIPList[GameManager.gameManager.PlayerDataPool.VipLvl];

            if ((LeftCount < TotalBuyCount) || TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryDay, 1800))
            {
                m_BuyBtn.SetActive(true);
                m_BuyDoneBtn.SetActive(false);
            }
            else if (GameManager.gameManager.PlayerDataPool.VipLvl < 9)
            {
                m_BuyBtn.SetActive(true);
                m_BuyDoneBtn.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("表 Tab_VIPLimit ID 为 10 的数据不存在请严格检查配表！");
        }

        if (vMsg.YunGouTotalCount <= 0)
        {
            m_BuyBtn.SetActive(false);
            m_BuyDoneBtn.SetActive(true);
        }


    }

    //领取倒计时刷新
    private void UpdateTimeLimit()
    {
        // DateTime ticks are 100 ns, so multiplying by 10000 treats CurServerTime as milliseconds
        // since DateTime's year 1.
        DateTime targetTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        // The target is 23:59:59 on the server's current date, so the countdown runs to the end of
        // that day.
        DateTime EndTime = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day, 23, 59, 59);

        TimeSpan curTime = new TimeSpan(targetTime.Ticks);
        
        TimeSpan LastTime = new TimeSpan(EndTime.Ticks);

        // Duration() makes the span positive; at 22:30:00 it is 1 h 29 min 59 s and is shown with
        // hours, minutes and seconds.
        TimeSpan NextTime = LastTime.Subtract(curTime).Duration();

        // Larger units are dropped once they reach zero: 0 h 5 min 3 s shows only minutes and
        // seconds.
        if (NextTime.Hours > 0)
        {
            m_ActivityTime.text = NextTime.Hours.ToString() + StrDictionary.GetSimpleString(1662056) + NextTime.Minutes.ToString() + StrDictionary.GetSimpleString(1662057) + NextTime.Seconds.ToString() + StrDictionary.GetSimpleString(1662058);
        }
        else if (NextTime.Minutes > 0)
        {
            m_ActivityTime.text = NextTime.Minutes.ToString() + StrDictionary.GetSimpleString(1662057) + NextTime.Seconds.ToString() + StrDictionary.GetSimpleString(1662058);
        }
        else
        {
            m_ActivityTime.text = NextTime.Seconds.ToString() + StrDictionary.GetSimpleString(1662058);
        }
    }

    //领取成功
    private void UpdateGetYunGou(GC_YunGou_Ret vMsg)
    {
        if (vMsg.IsGetSuccess)
        {
            m_GetBtn.SetActive(false);
            m_GetDoneBtn.SetActive(true);
        }
        else
        {
            m_GetBtn.SetActive(true);
            m_GetDoneBtn.SetActive(false);
        }

    }

    //帮助按钮
    public void HelpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        string title = StrDictionary.GetClientDictionaryString(@"#{13104}");
        string description = StrDictionary.GetClientDictionaryString(@"#{13103}");
        HelpTipsUI.OpenWaitBox(title, description, NGUIText.Alignment.Left);
    }

    //请求上期获得记录面板
    public void GetLastBtnOnClick()
    {
        // OptType 2 is sent from the last-period button; the reply is handled outside these three
        // registered handlers.
        CG_YunGou_Ask vMsg = new CG_YunGou_Ask();
        vMsg.OptType = 2;
        NetworkSystem.Instance.SendMessage(vMsg);
    }
        
    public void CloseUIBtnOnClick()
    {
        // The two effect objects are hidden before UI 321 closes, so they are not still active on
        // the next open.
        m_Effect1.SetActive(false);
        m_Effect2.SetActive(false);
        UIManager.CloseUI(321);        
    }

    //购买按钮
    public void BuyBtnOnClick()
    {
        // With less than 30 YuanBao, UI 281 is opened and no request is sent.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < 30)
        {
            UIManager.ShowUI(281);
        }
        else
        {              
            // The limit check repeats the panel logic but has no VIP-level branch. At the limit,
            // and before the 1800 trigger, the box is shown at any VIP level.
            int LeftCount = 0;
            int time = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YunGouBuyCount);
            int resetTime = TimeCheckHelp.CheckRefreshTime(time / 1000, ERefreshType.EDayRefresh);
            if (time / 1000 != resetTime)
            {
                LeftCount = 0;
            }
            else
            {
                LeftCount = (time % 1000);
            }         
            
            Tab_VIPLimit TotalCount = Shark.DataInstance<Tab_VIPLimit>.Instance.GetDataById(10);
            if (TotalCount != null)
            {
                int TotalBuyCount = TotalCount.VIPList[GameManager.gameManager.PlayerDataPool.VipLvl];
                
                if ((LeftCount < TotalBuyCount) || TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryDay, 1800))
                {
                    CG_YunGou_Ask vMsg = new CG_YunGou_Ask();
                    vMsg.OptType = 3;
                    NetworkSystem.Instance.SendMessage(vMsg);
                }
                else
                {
                    string title = StrDictionary.GetClientDictionaryString(@"#{13106}");
                    string description = StrDictionary.GetClientDictionaryString(@"#{13105}");
                    MessageBoxLogic.OpenOKBox(title, description);
                }
            }
        }
    }

    //领取按钮
    public void GetBtnOnClick()
    {
        CG_YunGou_Ask vMsg = new CG_YunGou_Ask();        
        // OptType 1 is the claim request; the reply reaches UpdateGetYunGou, which sets the
        // buttons from IsGetSuccess.
        vMsg.OptType = 1;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// A name is shown on the frame the timer is 0. The timer then grows by frame time and is set
    /// back to 0 after passing 4.5 s, so a new name starts about every 4.5 s plus one frame.
    /// </summary>
    private void UpdateNameList()
    {
        if (m_TotalTime_Name == 0f)
        {
            this.DisplayNameList();
        }

        m_TotalTime_Name += Time.deltaTime;

        if (m_TotalTime_Name > 4.5f)
        {
            m_TotalTime_Name = 0f;
        }
    }

    private void DisplayNameList()
    {
        // A label and a name string move together to the active lists, so both stay in step. An
        // idle label must exist whenever a name is waiting.
        if (m_UsingNameStrList.Count > 0 && m_BuyNameRoot.activeSelf)
        {
            GameObject obj = m_UsingNameList[0];
            m_UsingNameList.RemoveAt(0);
            obj.SetActive(true);
            m_ActiveNameList.Add(obj);

            
            string str = m_UsingNameStrList[0];
            m_UsingNameStrList.RemoveAt(0);
            m_ActiveNameStrList.Add(str);

            // The name is shown in green markup followed by a dictionary suffix, and the label's
            // position tween is started from where it stands.
            obj.GetComponent<UILabel>().text = "[10ff00]" + str + StrDictionary.GetSimpleString(1662477);
            TweenPosition tweenP = obj.GetComponent<TweenPosition>();
            if (tweenP != null)
            {
                tweenP.enabled = true;
                tweenP.PlayForward();
            }
        }
    }

    /// <summary>
    /// Called when a name label's position tween ends. The label goes back to its start offset with
    /// the tween reset, and its name goes to the end of the waiting list, so names rotate for as
    /// long as the panel is open.
    /// </summary>
    public void RecycleNameItem()
    {
        // The label is the oldest shown one, which is the first whose scroll tween finishes.
        GameObject nameItem = m_ActiveNameList[0];
        // The label is put back to y = -25 before the tween is reset, so it starts its next scroll
        // from there.
        nameItem.transform.localPosition = new Vector3( 0f, -25f, 0f);

        TweenPosition PosArg = nameItem.GetComponent<TweenPosition>();
        if (PosArg != null)
        {
            PosArg.ResetToBeginning();
            PosArg.enabled = false;
        }

        nameItem.SetActive(false);

        string str = m_ActiveNameStrList[0];
        m_ActiveNameStrList.RemoveAt(0);
        m_UsingNameStrList.Add(str);

        m_ActiveNameList.Remove(nameItem);
        m_UsingNameList.Add(nameItem);
    }

    //buyupdate
    private void UpdateBuyEffect()
    {
        // At most one effect starts per 0.2 s: three buy replies in a row show three "+1" effects
        // about 0.2 s apart.
        m_TotalTime += Time.deltaTime;

        if (m_TotalTime > 0.2f)
        {
            this.DisplayEffect();
            m_TotalTime = 0f;
        }
    }

    private void DisplayEffect()
    {
        if (m_BuyAddEffectCount > 0)
        {
            // The front idle effect fades from alpha 1 to 0 while it rises from y = 0 to y = 60;
            // each start uses one pending purchase.
            GameObject obj = m_UsingEffectList[0];
            m_UsingEffectList.RemoveAt(0);
            obj.SetActive(true);
            m_ActiveEffectList.Add(obj);

            TweenAlpha tweenAls = obj.GetComponent<TweenAlpha>();
            if (tweenAls != null)
            {
                tweenAls.enabled = true;
                tweenAls.from = 1f;
                tweenAls.to = 0f;
                tweenAls.PlayForward();
            }

            TweenPosition tweenP = obj.GetComponent<TweenPosition>();
            if (tweenP != null)
            {
                tweenP.enabled = true;
                tweenP.from = new Vector3(0f, 0f, 0f);
                tweenP.to = new Vector3(0f, 60f, 0f);
                tweenP.PlayForward();
            }

            m_BuyAddEffectCount--;
        }
    }

    /// <summary>
    /// The finish callback is on the TweenPosition only, so both tweens are reset here and the
    /// effect goes back to the idle list at position zero.
    /// </summary>
    public void RecycleEffectItem()
    {
        //m_ActiveEffectList可能为空，这里添加保护代码
        if (m_ActiveEffectList.Count <= 0)
        {
            Debug.Log("m_ActiveEffectList count <= 0");
            return ;
        }

        GameObject AddEffectItem = m_ActiveEffectList[0];
        AddEffectItem.transform.localPosition = Vector3.zero;

        TweenAlpha AlphaArg = AddEffectItem.GetComponent<TweenAlpha>();
        if (AlphaArg != null)
        {
            AlphaArg.ResetToBeginning();
            AlphaArg.enabled = false;
        }

        TweenPosition PosArg = AddEffectItem.GetComponent<TweenPosition>();
        if (PosArg != null)
        {
            PosArg.ResetToBeginning();
            PosArg.enabled = false;
        }

        AddEffectItem.SetActive(false);

        m_ActiveEffectList.Remove(AddEffectItem);
        m_UsingEffectList.Add(AddEffectItem);
    }
        
    /// <summary>
    /// Each clone is detached before Destroy because Unity destroys objects at the end of the
    /// frame. Without this, a Reposition in the same frame would still lay out the old children.
    /// Null entries are skipped, and the list is always emptied.
    /// </summary>
    private void ClearGridItems(List<GameObject> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                items[i].transform.parent = null;
                GameObject.Destroy(items[i]);
            }
        }
        items.Clear();
    }

    //日期计算获取配置信息
    private Tab_YunGou GetBaoDiYunGouGift()
    {
        ServerConfig vServerCfg = GameManager.gameManager.ServerCfg;
        // The server time is cut to midnight, so only whole calendar days count in the difference
        // below.
        DateTime targetTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        DateTime EndTime = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day);

        // Duration() makes the span positive even before the start date. A start date two days
        // before today gives Days = 2 and table id 3.
        TimeSpan StartPoint = new TimeSpan(vServerCfg.YunGouStartTime.Ticks);
        TimeSpan curTime = new TimeSpan(EndTime.Ticks);

        TimeSpan LastTime = curTime.Subtract(StartPoint).Duration();

        // Day one of the activity maps to row id 1; a missing row returns whatever GetDataById
        // gives, and callers check for null.
        int i = LastTime.Days + 1;
        return Shark.DataInstance<Tab_YunGou>.Instance.GetDataById(i);
    }
}
