/*
 * Builds the collect-exchange page. Awake wires a CollectShopItem onto the "ShopInfo" template,
 * then InitCollectInfo clones that template once per Tab_CollectActivity row into the grid. While
 * the page is shown, a player attribute change makes UpdateShopInfo refresh the owned counts in
 * every row. Every frame, Update rewrites the countdown label by comparing CollectActivityEnd with
 * server time. ShowPage and HidePage events are filtered by the root object's name, and IsOpen
 * latches false once the end time has passed.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using System;
using Shark;
using Games.LogicObj;
using Games.Mission;
using Games;

public class CollectLogic : ComponentBase
{
    public UIGrid m_GiftGrid;
    public UIScrollView m_GiftScrollView;
    public GameObject m_GiftTypeObj;
    public UILabel m_CountLabel;

    public GameObject m_Effect;
    public bool IsOpen = true;
    /// <summary>
    /// Number of days ahead that RefreshOpenActivity checks for the activity's opening day.
    /// </summary>
    public const int ActivityOpenTime = 5;
    public override void Awake()
    {
        // 初始化成员变量
        m_GiftGrid = rootTransform.Find("TagList/ScrollView/Grid").GetComponent<UIGrid>();
        m_GiftScrollView = rootTransform.Find("TagList/ScrollView").GetComponent<UIScrollView>();
        m_CountLabel = rootTransform.Find("Tips/Label_1").GetComponent<UILabel>();
        m_GiftTypeObj = rootTransform.Find("ShopInfo").gameObject;
        // The template is wired with the same child paths that InitCollectInfo later applies to
        // each clone.
        CollectShopItem items = this.CheckAndAddComp<CollectShopItem>(m_GiftTypeObj, false);
        items.m_GiftGrid = m_GiftTypeObj.transform.Find("ItemList/ScrollView/Grid").GetComponent<UIGrid>();
        items.m_GiftScrollView = m_GiftTypeObj.transform.Find("ItemList/ScrollView").GetComponent<UIScrollView>();
        items.m_noBuyBtn = m_GiftTypeObj.transform.Find("no").gameObject;
        items.m_BuyBtn = m_GiftTypeObj.transform.Find("btn").gameObject;
        items.m_BuyEff = m_GiftTypeObj.transform.Find("btn/GameObject").gameObject;
        items.m_GiftTypeObj = m_GiftTypeObj.transform.Find("awardBox").gameObject;
        items.m_Effect = m_Effect;
        items.ProcessInit();

        // Called directly because the page may already be visible at Awake, before any ShowPage
        // event arrives.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ShowPage, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HidePage, HandleOnDisable);
        InitCollectInfo();
    }
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ShowPage, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HidePage, HandleOnDisable);
    }
    public override void Update()
    {
        CollectCountDown();
    }
    void HandleOnEnable(string str)
    {
        // Show and hide events are broadcast for every page, so only this page's own root name
        // gets through.
        if (!IsEqualObjName(str))
        {
            return;
        }

        // Registered only while the page is shown. HidePage and Dispose both route through
        // HandleOnDisable to remove it.
        CEventManager.Instance.RegisterEvent(EEventType.PlayerNormalAttrChange, UpdateShopInfo);

        m_GiftGrid.Reposition();
        m_GiftScrollView.ResetPosition();
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.PlayerNormalAttrChange, UpdateShopInfo);

    }
    /// <summary>
    /// 刷新礼包数量
    /// </summary>
    public void UpdateShopInfo()
    {
        if (m_GiftGrid == null)
            return;
        // Each grid child is one exchange row, and OnEChangeSuccess rereads backpack counts for
        // that row's requirements. After every row is refreshed, Update_FuLiDaTingTask is fired.
        for (int i = 0; i < m_GiftGrid.GetChildList().Count; i++)
        {
            CollectShopItem item = this.CheckAndAddComp<CollectShopItem>(m_GiftGrid.GetChildList()[i].gameObject);
            item.OnEChangeSuccess();
        }
        CEventManager.Instance.FireEvent(EEventType.Update_FuLiDaTingTask);
    }

    private void InitCollectInfo()
    {
        NGUITools.DestroyChildren(m_GiftGrid.transform);                  //在更新前，删除Grid下所有子节点
        m_GiftScrollView.ResetPosition();
        // Rows are copied into a list in the table's enumeration order, and that order becomes
        // their order in the grid.
        var temp = DataInstance<Tab_CollectActivity>.Instance.GetData().GetEnumerator();
        List<Tab_CollectActivity> temList = new List<Tab_CollectActivity>();

        while (temp.MoveNext())
        {
            temList.Add(temp.Current.Value);
        }

        if (temList.Count > 0)
        {
            for (int l =0;l<temList.Count;l++)
            {
                GameObject giftShopItem = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftTypeObj);
                giftShopItem.SetActive(true);
                CollectShopItem items = this.CheckAndAddComp<CollectShopItem>(giftShopItem, false);
                items.m_GiftGrid = giftShopItem.transform.Find("ItemList/ScrollView/Grid").GetComponent<UIGrid>();
                items.m_GiftScrollView = giftShopItem.transform.Find("ItemList/ScrollView").GetComponent<UIScrollView>();
                items.m_noBuyBtn = giftShopItem.transform.Find("no").gameObject;
                items.m_BuyBtn = giftShopItem.transform.Find("btn").gameObject;
                items.m_BuyEff = giftShopItem.transform.Find("btn/GameObject").gameObject;
                items.m_GiftTypeObj = giftShopItem.transform.Find("awardBox").gameObject;
                items.m_Effect = m_Effect;
                items.ProcessInit();
                // The row ID becomes the item's Index, which the exchange button and refreshes use
                // to look the row up again.
                items.InitItem(temList[l], temList[l].ID);

                m_GiftGrid.Reposition();
            }
        }

        // The final reposition and reset also run when the table is empty, which leaves an empty,
        // reset grid.
        m_GiftGrid.Reposition();
        m_GiftScrollView.ResetPosition();                   //调整到起始位置
    }

    /// <summary>
    /// 兑换剩余时间
    /// </summary>
    public void CollectCountDown()
    {
        // CollectActivityEnd is treated as DateTime ticks. Server time is in milliseconds and is
        // multiplied by TicksPerMillisecond (10,000) so both use the same unit; for example, 1,500
        // ms becomes 15,000,000 ticks.
        long temTime = GameManager.gameManager.PlayerDataPool.CollectActivityEnd;
        if (temTime > 0&&IsOpen)
        {
            DateTime conversionTime = new DateTime(temTime);
            DateTime time2 = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            if (time2 < conversionTime)
            {
                var tempTime = (conversionTime - time2);
                // With 1 day, 2 hours and 30 minutes left, the label shows 1, 2 and 30 joined by
                // dictionary strings. With 45 minutes left, it shows 0 hours and 45. Under one
                // minute, it shows a fixed string.
                if (tempTime.Days >= 1)
                {
                    m_CountLabel.text = tempTime.Days.ToString() + StrDictionary.GetClientDictionaryString("#{1667001}") + tempTime.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1667025}")+ tempTime.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1667026}");
                }
                else if (tempTime.TotalMinutes >= 1)
                {
                    m_CountLabel.text =  tempTime.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1667025}") + tempTime.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1667026}");
                }
                else
                {
                    m_CountLabel.text = StrDictionary.GetClientDictionaryString("#{1671000}");
                }
            }
            else
            {
                // IsOpen is cleared so the expiry event fires only once. Later frames fall into
                // the outer else branch, which shows the same text.
                IsOpen = false;
                CEventManager.Instance.FireEvent(EEventType.FuLiDaTingMissionTime);
                m_CountLabel.text = StrDictionary.GetClientDictionaryString("#{1671001}");
            }
        }
        else
        {
            m_CountLabel.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    /// <summary>
    /// 活动是否开启
    /// </summary>
    /// <returns></returns>
    public bool RefreshOpenActivity()
    {
        // The mission value is compared with the integer yy*10000 + mm*100 + dd; for example, yy
        // 31, mm 7, dd 9 gives 310709.
        int num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_CollectshopOpenTime);
        DateTime NowTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        // Checks days 1 through 5 after today, but not today itself. The first match writes the
        // day count and returns true; with no match, the closed text is shown and false is
        // returned.
        for (int i = 1; i <= ActivityOpenTime; i++)
        {
            DateTime nextTime = NowTime.AddDays(i);
            int temTime = nextTime.Year % 100 * 10000 + nextTime.Month * 100 + nextTime.Day;
            if (num == temTime)
            {
                m_CountLabel.text = i.ToString()+ StrDictionary.GetClientDictionaryString("#{1671002}");
                return true;
            }
        }
        m_CountLabel.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        return false;
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void OnClickBtn()
    {
        UIManager.CloseUI(310, true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
    }
}
