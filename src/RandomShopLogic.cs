/*
 * Drives a festival random shop panel. Awake binds the widgets, subscribes to the shop init and
 * update events and to the global UI enable and disable broadcasts, then builds the rows at once;
 * Dispose removes the same subscriptions. InitShopInfo rebuilds every shop row and display row
 * from the player data pool. UpdateShopInfo only asks the rows that already exist to redraw their
 * counts. FixedUpdate recomputes the two countdown labels on every physics step, and the refresh
 * button sends a paid refresh request after a local currency check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;
using Shark;

public class RandomShopLogic : ComponentBase 
{
    #region 参数
    /// <summary>
    /// Holds one RandomShopShowItem row per LimitShopInfo entry; each row is cloned from m_ShowObj.
    /// </summary>
    private UIGrid    m_ShowItemGrid;
    private GameObject  m_ShowObj;
    private UIScrollView m_ShopItemList;
    /// <summary>
    /// Holds one RandomShopItem row per RandomShopData entry; each row is cloned from m_ShopItemObj
    /// and scrolled by m_ShopItemList.
    /// </summary>
    private UIGrid     m_ShopItemGrid;
    private GameObject  m_ShopItemObj;
    /// <summary>
    /// Shows how many of the shop's consume item the player has in the backpack.
    /// </summary>
    private UILabel     m_Jifen;
    private UILabel     m_RemainTime;
    private UILabel     m_RefreshTime;

    private UISprite m_CostIcon;
    #endregion

    #region Function
    //控件对象的绑定
    private void InitInspector() 
    {
        // The bindings read fixed positions in the prefab's AttributeList: objects 0 to 4, labels
        // 0 to 2, sprite 0 and buttons 0 to 1. If the prefab lists are shorter or in a different
        // order, binding throws or wires the wrong widget.
        AttributeList m_KeyList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjectList = m_KeyList.m_lstGameObj;

        m_ShowItemGrid = gameObjectList[0].GetComponent<UIGrid>();
        m_ShowObj     = gameObjectList[1];
        m_ShopItemList = gameObjectList[2].GetComponent<UIScrollView>();
        m_ShopItemGrid = gameObjectList[3].GetComponent<UIGrid>();
        m_ShopItemObj = gameObjectList[4];

        List<UILabel> LabelList = m_KeyList.m_lstLabel;
        m_Jifen       = LabelList[0];
        m_RemainTime  = LabelList[1]; 
        m_RefreshTime = LabelList[2];

        List<UISprite> SpriteList = m_KeyList.m_lstSprite;
        m_CostIcon = SpriteList[0];

        //按钮绑定
        List<UIButton> ButtonList = m_KeyList.m_lstUIButton;
        // Button 0 sends the paid refresh request and button 1 opens the help text.
        ButtonList[0].onClick.Add(new EventDelegate(OnClickRefreshBtn));
        ButtonList[1].onClick.Add(new EventDelegate(HelpBtnOnClick));
    }

    ////////////////////////////////////////////////
    //功能接口类函数

    //注册事件
    private void HandleOnEnable(string str) 
    {
        // The enable and disable broadcasts carry a window name and reach every listener. Only a
        // name equal to this panel's own lets it add or remove its shop handlers, so other windows
        // toggling leave them alone.
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.InitRandomShopInfo, InitShopInfo);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateRandomShopInfo, UpdateShopInfo);
    }

    //注销事件
    private void HandleOnDisable(string str) 
    {
        if (!IsEqualObjName(str))
            return;

        // These removals must name the same events and methods as the registrations in
        // HandleOnEnable, or the handlers stay attached.
        CEventManager.Instance.UnRegisterEvent(EEventType.InitRandomShopInfo, InitShopInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateRandomShopInfo, UpdateShopInfo);
    }

    private void FixedUpdate()
    {
        CountDown();
    }
    public void CountDown()
    {
        // Returns quietly while the labels are still unbound.
        if (m_RemainTime == null)
        {
            return;
        }
        DateTime EndTime = GameManager.gameManager.ServerCfg.FesRandomShopEndTime;
        // The server time is treated as milliseconds. A tick is 100 ns, so milliseconds times
        // 10000 gives the ticks that DateTime expects.
        DateTime CurServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (CurServerTime < EndTime)
        {
            TimeSpan time = EndTime - CurServerTime;
            // With a day or more left, the label shows days, hours and minutes. For example, 1 day
            // 3 h 20 min 10 s shows 1, 3 and 20. Under a day it shows hours, minutes and seconds
            // instead.
            if (time.Days != 0)
            {
                m_RemainTime.text = time.Days + StrDictionary.GetClientDictionaryString("#{1671002}")
                    + time.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + time.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}");
            }
            else
            {
                m_RemainTime.text = time.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + time.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                    + time.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            // Once the end time is reached, a fixed dictionary text replaces the countdown.
            m_RemainTime.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }



        if (m_RefreshTime == null)
        {
            return;
        }

        DateTime StartTime = GameManager.gameManager.ServerCfg.FesRandomShopStartTime;
        // The next refresh is StartTime plus five hours for each step in the mission value Period.
        // For example, Period 3 puts it 15 h after the start.
        int Period = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_ONCE_FES_SHOP);
        // If that refresh moment is already past, the label shows zero and the method stops.
        if (StartTime.AddHours(Period * 5) <= CurServerTime)
        {
            m_RefreshTime.text = "0分0秒";
            return;
        }


        if (CurServerTime < EndTime)
        {
            // This point is reached only before StartTime plus 5×Period hours. With Period 0 that
            // means before the start, and the label is left unchanged.
            if (Period == 0)
                return;

            StartTime = StartTime.AddHours(5 * Period);
            // Example: the start is 08:00 and Period is 3, so the refresh is at 23:00. At 21:15
            // the span is 1 h 45 min, and the label shows hours and minutes. At 22:40 the span is
            // under an hour, and it shows 20 minutes and 0 seconds.
            TimeSpan time = StartTime - CurServerTime;
            if (time.Days > 0)
            {
                m_RefreshTime.text = time.Days + StrDictionary.GetClientDictionaryString("#{1671002}") 
                    + time.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + time.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}");
            }
            else if (time.TotalHours >= 1.0f)
            {
                m_RefreshTime.text = time.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + time.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}");
            }
            else
            {
                m_RefreshTime.text = time.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                    + time.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            m_RemainTime.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    #endregion

    #region 继承方法

    public override void Awake() 
    {
        InitInspector();

        // Subscribes to the shop events at once under its own name. The enable broadcast
        // registered below only covers later re-enables.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIEnableExecuteLogic, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIDisableExecuteLogic, HandleOnDisable);

        // Builds the rows from whatever data the pool already holds.
        InitShopInfo();
    }

    public override void Dispose() 
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIEnableExecuteLogic, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIDisableExecuteLogic, HandleOnDisable);
    }

    #endregion
    #region bind 方法

    public void UpdateShopInfo()
    {
        if (m_Jifen == null)
        {
            return;
        }

        // This is the same pool list that InitShopInfo reads. The first entry's consume item is
        // taken as the shop's currency.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> RandomShopData = GameManager.gameManager.PlayerDataPool.RandomShopData;

        // The count is refreshed only with two or more entries. With zero or one entry the label
        // keeps its old text.
        if (RandomShopData.Count > 1)
        {
            int CostItemnum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(RandomShopData[0].m_ConsumItemId);
            m_Jifen.text = CostItemnum.ToString();
        }
        // Children without a RandomShopShowItem component are skipped, so stray grid objects are
        // tolerated.
        for (int j = 0; j < m_ShowItemGrid.GetChildList().Count; ++j)
        {
            if (ComponetFactory.Inst.GetComponent<RandomShopShowItem>(m_ShowItemGrid.GetChildList()[j].gameObject) != null )
            {
                ComponetFactory.Inst.GetComponent<RandomShopShowItem>(m_ShowItemGrid.GetChildList()[j].gameObject).RefreshItemNum();
            }
        }
        for (int j = 0; j < m_ShopItemGrid.GetChildList().Count; ++j)
        {
            if (ComponetFactory.Inst.GetComponent<RandomShopItem>(m_ShopItemGrid.GetChildList()[j].gameObject) != null)
            {
                ComponetFactory.Inst.GetComponent<RandomShopItem>(m_ShopItemGrid.GetChildList()[j].gameObject).RefreshItemNum();
            }
        }
    } 
    public void HelpBtnOnClick()
    {
        // The dictionary text holds a literal backslash-n, which is turned into a real line break
        // before display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{152001}").Replace("\\n", "\n"),
                        StrDictionary.GetClientDictionaryString("#{152000}"),
                        NGUIText.Alignment.Left);
    }
    public void InitShopInfo()
    {
        if (m_ShopItemGrid == null)
        {
            return;
        }
        // Destroys the old children first, so calling this again rebuilds the rows instead of
        // adding duplicates.
        NGUITools.DestroyChildren(m_ShopItemGrid.transform);
        NGUITools.DestroyChildren(m_ShowItemGrid.transform);
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> RandomShopData = GameManager.gameManager.PlayerDataPool.RandomShopData;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> LimitShopInfo   = GameManager.gameManager.PlayerDataPool.LimitShopInfo;
        // Besides the count, this sets the cost icon from the consume item's table row. If no row
        // exists, the icon keeps its sprite.
        if (RandomShopData.Count > 1)
        {
             int CostItemnum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(RandomShopData[0].m_ConsumItemId);
                m_Jifen.text = CostItemnum.ToString();

                Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById(RandomShopData[0].m_ConsumItemId);
                if (data != null)
                {
                    m_CostIcon.spriteName = data.Icon;
                }
        }
        
        // The first pass adds entries with a count limit and the second pass adds unlimited ones
        // (-1). Limited items therefore come first, each group in data order. Example: limits [-1,
        // 5, -1, 2] give rows in order 5, 2, -1, -1.
        for (int i = 0; i < RandomShopData.Count; ++i)
        {
            if (RandomShopData[i].m_CountLimit != -1)
            {
                GameObject go = NGUITools.AddChild(m_ShopItemGrid.gameObject, m_ShopItemObj);
                RandomShopItem Item = this.CheckAndAddComp<RandomShopItem>(go);
                Item.InitShopItem(RandomShopData[i]);

                m_ShopItemGrid.Reposition();
            }
        }

        for (int i = 0; i < RandomShopData.Count; ++i)
        {
            if (RandomShopData[i].m_CountLimit == -1)
            {
                GameObject go = NGUITools.AddChild(m_ShopItemGrid.gameObject, m_ShopItemObj);
                RandomShopItem Item = this.CheckAndAddComp<RandomShopItem>(go);
                Item.InitShopItem(RandomShopData[i]);
                m_ShopItemGrid.Reposition();
            }
        }
       
        // Adds one display row per LimitShopInfo entry, independent of the shop rows above.
        for (int i = 0; i < LimitShopInfo.Count; ++i)
        {
            GameObject go = NGUITools.AddChild(m_ShowItemGrid.gameObject, m_ShowObj);
            RandomShopShowItem Item = this.CheckAndAddComp<RandomShopShowItem>(go );
            Item.InitShowItem(LimitShopInfo[i]);
            m_ShowItemGrid.Reposition();
        }

        // The final reposition lays out both grids. ResetPosition moves the scroll view back to
        // its start, so a rebuilt list is not left scrolled.
        m_ShopItemGrid.Reposition();
        m_ShowItemGrid.Reposition();
        m_ShopItemList.ResetPosition();
    }

    public void OnClickRefreshBtn()
    {
        // Below 20 of this currency, it opens the not-enough dialog and sends nothing.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < 20)
        {
            UIManager.ShowUI(UIInfo.NotEnoughYuanbaoDialog);
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        // Only sends the request; this method changes no local state.
        askMsg.TimeLimitActivityId = 15;
        askMsg.ReqType = 2;
        NetworkSystem.Instance.SendMessage(askMsg);
    }
    #endregion
}
