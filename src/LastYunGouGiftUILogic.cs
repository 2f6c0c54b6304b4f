/*
 * Shows the last round's big-gift winners and the local player's own gift items in two NGUI grids,
 * each with a placeholder object for the empty case. Awake fills the fields from the root's
 * AttributeList by slot index, hooks the close button and subscribes to the ET_Ret_LastYunGou
 * event. Each event message runs InitLastYunGou, which clears both grids and rebuilds them. Which
 * panel or placeholder appears depends on a Tab_YunGou row found by day offset from server time,
 * the winner count and whether MySelfGiftData is present. Dispose unsubscribes and releases the
 * references.
 */
using Games.Item;
using Shark;
using ixlavo.hotfix;
using UnityEngine;
using System;
using System.Collections.Generic;



public class LastYunGouGiftUILogic : ComponentBase
{
    /// <summary>
    /// Grid holding one BigGiftItem clone per winner entry.
    /// </summary>
    public UIGrid m_BigGrid;
    /// <summary>
    /// Template cloned into m_BigGrid for each winner entry.
    /// </summary>
    public GameObject m_BigGiftItemObj;

    /// <summary>
    /// Shown instead of m_BigGrid when there is nothing to list.
    /// </summary>
    public GameObject m_NoOpen;


    public UIGrid m_MyGrid;
    /// <summary>
    /// Template cloned into m_MyGrid; its first child carries the UIItemCtrl.
    /// </summary>
    public GameObject m_MyGiftItemObj;

    /// <summary>
    /// Shown instead of m_MyGrid when the player has no gift data.
    /// </summary>
    public GameObject m_NotJoin;

    public override void Awake()
    {
        InitAttrbutes();
        // OnEnable is called by hand, so the subscription starts once at creation and is balanced
        // only by the OnDisable call in Dispose.
        OnEnable();
    }

    /// <summary>
    /// Depends on the AttributeList order: game objects 0 to 5 map to the fields below, and button
    /// 0 is the close button.
    /// </summary>
    private void InitAttrbutes()
    {
        var belist = rootObj.GetComponent<AttributeList>();
        var objlist = belist.m_lstGameObj;
        m_BigGrid = objlist[0].GetComponent<UIGrid>();
        m_BigGiftItemObj = objlist[1];
        m_NoOpen = objlist[2];

        m_MyGrid = objlist[3].GetComponent<UIGrid>();
        m_MyGiftItemObj = objlist[4];
        m_NotJoin = objlist[5];

        //关闭UI
        Utils.RegistButtonOnClickEnvent(belist.m_lstUIButton[0], CloseUIBtnOnClick);
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_YunGou_Ret>(EEventType.ET_Ret_LastYunGou,
            InitLastYunGou);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_YunGou_Ret>(
            EEventType.ET_Ret_LastYunGou, InitLastYunGou);
    }

    public override void Dispose()
    {
        OnDisable();
        m_BigGrid = null;
        m_BigGiftItemObj = null;
        m_NoOpen = null;
        m_MyGrid = null;
        m_MyGiftItemObj = null;
        m_NotJoin = null;
        // Removes the handler from the same button 0 that InitAttrbutes registered.
        Utils.RemoveButtonOnClickEnvent(this.rootObj.GetComponent<AttributeList>().m_lstUIButton[0]);
    }




    private void InitLastYunGou(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YunGou_Ret vMsg)
    {
        // Both grids are emptied first so a repeated message does not stack entries from an
        // earlier one.
        NGUITools.DestroyChildren(m_BigGrid.transform);
        NGUITools.DestroyChildren(m_MyGrid.transform);
        // With no table row for today's day offset, both placeholders show and the message content
        // is ignored.
        if (GetBaoDiYunGouGift() == null)
        {
            m_NoOpen.SetActive(true);
            m_BigGrid.gameObject.SetActive(false);

            //没参与
            m_NotJoin.SetActive(true);
            m_MyGrid.gameObject.SetActive(false);
            return;
        }

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDYunGouPlayerData> temp = vMsg.BigGiftWinners;
        // With zero winners the own-gift panel is hidden too, even if MySelfGiftData is set.
        if (temp.Count == 0)
        {
            m_NoOpen.SetActive(true);
            m_BigGrid.gameObject.SetActive(false);

            //没参与
            m_NotJoin.SetActive(true);
            m_MyGrid.gameObject.SetActive(false);
            return;
        }
        else if (temp.Count == 1)
        {
            m_NoOpen.SetActive(false);
            m_BigGrid.gameObject.SetActive(true);
            // With exactly one winner, LastTotalCount of 0 or less adds that same winner twice;
            // otherwise it is added once. Example: one winner and LastTotalCount 0 give two
            // entries with the same gift id and name.
            if (vMsg.LastTotalCount <= 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    var goTemp = NGUITools.AddChild(m_BigGrid.gameObject, m_BigGiftItemObj, true);
                    var itemTemp = CheckAndAddComp<BigGiftItem>(goTemp, true, null);
                    int giftid = temp[0].BigGiftItemId;
                    itemTemp.InitItem(giftid, temp[0].UserName);
                }

                m_BigGrid.Reposition();

            }
            else
            {
                for (int i = 0; i < 1; i++)
                {
                    var goTemp = NGUITools.AddChild(m_BigGrid.gameObject, m_BigGiftItemObj, true);
                    var itemTemp = CheckAndAddComp<BigGiftItem>(goTemp, true, null);
                    int giftid = temp[0].BigGiftItemId;
                    itemTemp.InitItem(giftid, temp[0].UserName);
                } 
            }

            m_BigGrid.Reposition();
            if (vMsg.MySelfGiftData != null)
            {
                m_NotJoin.SetActive(false);
                m_MyGrid.gameObject.SetActive(true);
                List<int> curIds = vMsg.MySelfGiftData.CurItemId;
                List<int> curCounts = vMsg.MySelfGiftData.CurItemCount;

                // Ids and counts are paired by index, so CurItemCount needs at least as many
                // entries as CurItemId or the lookup throws.
                for (int i = 0; i < curIds.Count; i++)
                {
                    var goTemp = NGUITools.AddChild(m_MyGrid.gameObject, m_MyGiftItemObj, true);
                    // The UIItemCtrl is taken from the clone's first child, not the clone itself.
                    var itemTemp = CheckAndAddComp<UIItemCtrl>(goTemp.transform.GetChild(0).gameObject, true, null);
                    var itejem = new CItem();
                    itejem.ItemId = curIds[i];
                    itejem.ItemCount = curCounts[i];
                    itemTemp.ChangeItem(itejem);
                    // Turns off the get-path display for these items.
                    itemTemp.m_ShowGetPath = false;
                    itemTemp.SetShowGetWay(false);
                }

                m_MyGrid.Reposition();
            }
            else
            {
                m_NotJoin.SetActive(true);
                m_MyGrid.gameObject.SetActive(false);
            }
        }
        else
        {
            m_NoOpen.SetActive(false);
            m_BigGrid.gameObject.SetActive(true);
            // Two or more winners: one entry per winner in list order, and LastTotalCount is not
            // checked.
            for (int i = 0; i < temp.Count; i++)
            {
                var goTemp = NGUITools.AddChild(m_BigGrid.gameObject, m_BigGiftItemObj, true);
                var itemTemp = CheckAndAddComp<BigGiftItem>(goTemp, true, null);
                int giftid = temp[i].BigGiftItemId;
                itemTemp.InitItem(giftid, temp[i].UserName);
            }

            m_BigGrid.Reposition();
            if (vMsg.MySelfGiftData != null)
            {
                m_NotJoin.SetActive(false);
                m_MyGrid.gameObject.SetActive(true);
                List<int> curIds = vMsg.MySelfGiftData.CurItemId;
                List<int> curCounts = vMsg.MySelfGiftData.CurItemCount;

                for (int i = 0; i < curIds.Count; i++)
                {
                    var goTemp = NGUITools.AddChild(m_MyGrid.gameObject, m_MyGiftItemObj, true);
                    var itemTemp = CheckAndAddComp<UIItemCtrl>(goTemp.transform.GetChild(0).gameObject, true, null);
                    var itejem = new CItem();
                    itejem.ItemId = curIds[i];
                    itejem.ItemCount = curCounts[i];
                    itemTemp.ChangeItem(itejem);
                    itemTemp.m_ShowGetPath = false;
                    itemTemp.SetShowGetWay(false);
                }

                m_MyGrid.Reposition();
            }
            else
            {
                m_NotJoin.SetActive(true);
                m_MyGrid.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Turns CurServerTime into ticks by multiplying by 10000, cuts it to midnight, and uses the
    /// whole days between that date and YunGouStartTime as the row id. Duration makes the gap
    /// positive either way. Example: start at 10:00 on day 1, today day 4 at midnight, gap 2 days
    /// 14 hours, id 2.
    /// </summary>
    private Tab_YunGou GetBaoDiYunGouGift() 
    {
        ServerConfig config = GameManager.gameManager.ServerCfg;

        DateTime serverTimer = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        DateTime currTimer = new DateTime(serverTimer.Year, serverTimer.Month, serverTimer.Day);
        TimeSpan sespan = new TimeSpan(config.YunGouStartTime.Ticks);
        TimeSpan cesspan = new TimeSpan(currTimer.Ticks);
        TimeSpan lastSpan = cesspan.Subtract(sespan).Duration();
        int nIsDay = lastSpan.Days;
        return DataInstance<Tab_YunGou>.Instance.GetDataById(nIsDay);
    }

    /// <summary>
    /// Close-button handler; asks UIManager to close UI entry 322.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(322, true, false, null);
    }







}
