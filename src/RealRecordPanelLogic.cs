/*
 * Shows the player's auction deal records in two recycled scrolling lists, one for buys and one
 * for sales, both fed from the auction data's DealRecords. Awake binds each wrap content to a
 * helper, and the helper's render callback fills a pooled row with the record at that index. When
 * the record-update event fires, each list is rebuilt after a 0.1 second wait: its records are
 * filtered by State and sorted newest first, and the helper is told the new count. Dispose removes
 * the event listener and the close button's handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RealRecordPanelLogic : ComponentBase
{

    private UIScrollView m_BuyScrollView;
    private UICustomWrapContent m_BuyWrapContent;
    private UIWrapContentHelper m_BuyWrapContentHelper;

    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord> m_BuyRecordList;

    private UIScrollView m_SaleScrollView;
    private UICustomWrapContent m_SaleWrapContent;
    private UIWrapContentHelper m_SaleWrapContentHelper;

    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord> m_SaleRecordList;

    private UILabel m_HelpTitle;

    /// <summary>
    /// Starting local position for both contents; it is restored on every refresh so each list
    /// starts at the top.
    /// </summary>
    private Vector3 m_OrgPos = new Vector3(0, 120, 0);

    /// <summary>
    /// Reads references by index 0 to 4 and wires button 0 to close the panel. DealItem is added
    /// ahead of time only to the sale rows; buy rows get it when they are first rendered.
    /// </summary>
    void InitInspector()
    {
        var at2 = rootTransform.GetComponent<AttributeList>();

        var goList = at2.m_lstGameObj;
        m_BuyScrollView = goList[0].GetComponent<UIScrollView>();
        m_BuyWrapContent = goList[1].GetComponent<UICustomWrapContent>();

        m_SaleScrollView = goList[2].GetComponent<UIScrollView>();
        m_SaleWrapContent = goList[3].GetComponent<UICustomWrapContent>();

        m_HelpTitle = goList[4].GetComponent<UILabel>();

        var uiButtons = at2.m_lstUIButton;
        uiButtons[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));

        for (int i = 0; i < m_SaleWrapContent.transform.childCount; i++)
        {
            GameObject childItem = m_SaleWrapContent.transform.GetChild(i).gameObject;

            CheckAndAddComp<DealItem>(childItem);
        }
    }

    public override void Awake()
    {
        InitInspector();
        m_BuyWrapContentHelper = UIWrapContentHelper.Create(m_BuyWrapContent);
        m_BuyWrapContentHelper.OnRenderEvent = OnRenderBuyWrapContent;

        m_SaleWrapContentHelper = UIWrapContentHelper.Create(m_SaleWrapContent);
        m_SaleWrapContentHelper.OnRenderEvent = OnRenderSaleWrapContent;

        m_HelpTitle.text = StrDictionary.GetClientDictionaryString("#{3340}");

        // Awake calls OnEnable directly, so the event is registered when Awake runs rather than
        // through Unity's enable callback.
        OnEnable();
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateRecordList, UpdateRecordList);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateRecordList, UpdateRecordList);
    }

    private void UpdateRecordList()
    {
        // Both refreshes run on the shared StartCoroutineManager instance, and each waits 0.1
        // seconds before rebuilding.
        StartCoroutineManager.inst.StartCoroutine(StartRefreshBuyList());
        StartCoroutineManager.inst.StartCoroutine(StartRefreshSaleList());
    }

    IEnumerator StartRefreshBuyList()
    {
        yield return new WaitForSeconds(0.1f);
        RefreshBuyRecordList();
    }

    IEnumerator StartRefreshSaleList()
    {
        yield return new WaitForSeconds(0.1f);
        RefreshSaleRecordList();
    }


    private void RefreshSaleRecordList()
    {
        // Moves the content back to its start, swaps in the new list, then resets the scroll and
        // passes the count, so the helper renders indexes 0 to Count minus 1.
        m_SaleWrapContent.transform.localPosition = m_OrgPos;
        m_SaleRecordList = GetSaleRecordList();
        m_SaleWrapContentHelper.ResetScroll();
        m_SaleWrapContentHelper.Refresh(m_SaleRecordList.Count);
    }
    
    private void OnRenderSaleWrapContent(GameObject nObj, int nIndex)
    {
        // Rendering is skipped when the list is missing or empty; the code assumes nIndex is below
        // Count.
        if (m_SaleRecordList != null && m_SaleRecordList.Count > 0)
        {
            var data = m_SaleRecordList[nIndex];

            CheckAndAddComp<DealItem>(nObj).SetDealItemInfo(data);
        }
    }

    /// <summary>
    /// Keeps records whose State is 0 or 2 and whose ItemId is not -1. For states [1, 0, 2] with
    /// ids [5, -1, 7], only the third record is kept.
    /// </summary>
    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord> GetSaleRecordList()
    {
        var result = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord>();

        var list = GameManager.gameManager.AuctionManager.AuctionData.DealRecords;
        for(int i=0; i<list.Count; i++)
        {
            if(list[i].State == 0 || list[i].State == 2)
            {
                if(list[i].ItemId != -1)
                result.Add(list[i]);
            }
        }

        // Sorts by BeginTime, newest first, using right minus left cast to int; a record with
        // BeginTime 200 comes before one with 100.
        result.Sort((left, right) =>
        {
            return (int)(right.BeginTime - left.BeginTime);
        }
        );

        return result;
    }

    private void RefreshBuyRecordList()
    {
        m_BuyWrapContent.transform.localPosition = m_OrgPos;
        m_BuyRecordList = GetBuyRecordList();
        m_BuyWrapContentHelper.ResetScroll();
        m_BuyWrapContentHelper.Refresh(m_BuyRecordList.Count);
    }

    private void OnRenderBuyWrapContent(GameObject nObj, int nIndex)
    {
        if (m_BuyRecordList != null && m_BuyRecordList.Count > 0)
        {
            var data = m_BuyRecordList[nIndex];

            CheckAndAddComp<DealItem>(nObj).SetDealItemInfo(data);
        }
    }

    /// <summary>
    /// Keeps only State 1 records whose ItemId is not -1, sorted the same way as the sale list.
    /// </summary>
    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord> GetBuyRecordList()
    {
        var result = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord>();

        var list = GameManager.gameManager.AuctionManager.AuctionData.DealRecords;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].State == 1 && list[i].ItemId != -1)
            {
                result.Add(list[i]);
            }
        }

        result.Sort((left, right) =>
        {
            return (int)(right.BeginTime - left.BeginTime);
        }
        );

        return result;
    }

    // 关闭UI

    public void CloseUIBtnOnClick()
    {
        // Plays sound effect 22002 at volume 1, then closes UI 124.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        UIManager.CloseUI(124, true, false, null);
    }

    // 销毁

    public override void Dispose()
    {
        // Unregisters the event, fetches button 0 again to clear its click handlers, and nulls the
        // view references; the helpers and record lists are left in place.
        OnDisable();

        var at2 = rootTransform.GetComponent<AttributeList>();
        var uiButtons = at2.m_lstUIButton;
        uiButtons[0].onClick.Clear();

        m_BuyScrollView = null;
        m_BuyWrapContent = null;

        m_SaleScrollView = null;
        m_SaleWrapContent = null;

        m_HelpTitle = null;
    }

}
