/*
 * Builds a gift shop panel from the Tab_RMB table. InitPanel filters the table's rows into cloned
 * tag objects, each named by its row ID. Update then calls UpdateTime once per server second to
 * gray out rows whose purchases are used up and to show countdowns or purchase counts. Clicking a
 * tag opens a detail sub-panel and stores the row in CurRMBID, which the buy button reads to send
 * a reward request or start a payment. Rebuilds on ET_RMB_Gift are subscribed only while the panel
 * is shown, driven by the shown and hidden events that Awake registers and Dispose removes.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

public class RMBGiftPanel : ComponentBase
{
    private GameObject m_Tag;
    private UILabel m_Label;
    private UIGrid m_TagList;
    private GameObject m_SmallPanel;
    /// <summary>
    /// Row ID of the open detail sub-panel, or -1 when it is closed. UpdateTruePanel sets it,
    /// OnClickBuy reads it, and OnClickCloseSmallPanel resets it.
    /// </summary>
    private int CurRMBID;
    /// <summary>
    /// Server time at the last UpdateTime call. Update compares it in whole seconds by dividing by
    /// 1000. The starting value of -1 divides to 0.
    /// </summary>
    private long lThisOldTime = -1L;

    public override void Awake()
    {
        CurRMBID = -1;
        // The AttributeList slots are read in a fixed order: 0 is the tag template, 1 the title
        // label, 2 the tag grid, 3 the detail sub-panel, and 4 the object passed to
        // SetQualityEffect.
        List<GameObject> ltRMBGift = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_Tag = ltRMBGift[0];
        m_Label = ltRMBGift[1].GetComponent<UILabel>();
        m_TagList = ltRMBGift[2].GetComponent<UIGrid>();
        m_SmallPanel = ltRMBGift[3];
        UIEventListener.Get(m_SmallPanel.transform.Find("panel/CloseButton").gameObject).onClick = OnClickCloseSmallPanel;
        UIEventListener.Get(m_SmallPanel.transform.Find("BuyBtn").gameObject).onClick = OnClickBuy;
        // The item control sits on the sub-panel itself, and the click of the "Item" template
        // button is forwarded to it.
        UIItemCtrl comp = this.CheckAndAddComp<UIItemCtrl>(m_SmallPanel.gameObject);
        m_SmallPanel.transform.Find("Item").GetComponent<UIButton>().onClick.Add(new EventDelegate(comp.BtnOnClick));
        m_Label.text = StrDictionary.GetClientDictionaryString("#{64012}");
        comp.SetQualityEffect(ltRMBGift[4]);
        // Awake builds the panel once, then calls HandleOnEnable with its own name so the
        // ET_RMB_Gift rebuild is subscribed from creation, without waiting for an ET_UIShown
        // event.
        InitPanel();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIShown, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIHidden, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // ET_UIShown is raised for other UIs too, so the IsEqualObjName check above keeps the
        // rebuild subscription tied to this panel only.
        CEventManager.Instance.RegisterEvent(EEventType.ET_RMB_Gift, InitPanel);
    }

    public override void Update()
    {
        // Integer division by 1000 compares whole seconds, so UpdateTime runs at most once per
        // server second rather than every frame.
        if (lThisOldTime / 1000L != ServerTimeHelper.CurServerTime / 1000L)
        {
            lThisOldTime = ServerTimeHelper.CurServerTime;
            UpdateTime();
        }
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Closing the panel clears all three red-point flags, so the row 0 and row 1800 markers
        // stay off on later rebuilds until those flags are set again.
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RMB_Gift, InitPanel);
        GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint_0yuan = false;
        GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint_18yuan = false;
        GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint = false;
    }

    private void InitPanel()
    {
        // Counts added tags from -1, so after the loop lastTagIndex is the zero-based index of the last
        // tag. It stays -1 when none were added.
        int lastTagIndex = -1;
        // Each call rebuilds the tags from scratch. The grid's children are the only record of
        // shown rows, and UpdateTime, UpdateAllRedPoint and the row-count logic below all read
        // them.
        NGUITools.DestroyChildren(m_TagList.transform);
        using (Dictionary<int, Tab_RMB>.Enumerator enumerator = DataInstance<Tab_RMB>.Instance.GetData().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                Tab_RMB current = enumerator.Current.Value;
                // A row is shown only if it belongs to shop 2, passes the level, VIP and
                // predecessor checks, and is inside its sale window. Rows with refresh type 4 are
                // also hidden once their lifetime purchase count reaches LimitValue.
                if (current != null && current.ShopId == 2 && CanShowItemByLvl(current) && CanShowItemByTime(current) && (current.RefreshType != 4 || CanShowItemByBuyTime(current)))
                {
                    GameObject tagObj = NGUITools.AddChild(m_TagList.gameObject, m_Tag);
                    // InitTag fills the clone before it is activated, including the name that
                    // later lookups parse back into the row ID.
                    InitTag(tagObj, current);
                    tagObj.SetActive(true);
                    lastTagIndex++;
                    UIEventListener.Get(tagObj).onClick = OnClickTag;
                }
            }
        }
        // This runs after every InitTag call, so it sees the final red-point state of all new
        // tags.
        UpdateAllRedPoint();
        // Background row i is shown when at least 4*i+1 tags exist, i.e. four tags per row. For
        // example, 9 tags give lastTagIndex 8, so rows 0 to 2 are shown. Rows 1 and 2 are then forced on so
        // that at least three rows always appear.
        for (int i = 0; i <= 5; i++)
        {
            m_TagList.transform.parent.Find("List/" + i.ToString()).gameObject.SetActive(i <= lastTagIndex / 4);
        }
        m_TagList.transform.parent.Find("List/1").gameObject.SetActive(true);
        m_TagList.transform.parent.Find("List/2").gameObject.SetActive(true);
        // Reposition runs after all rows and backgrounds are set, so the grid lays out only the
        // new tags.
        m_TagList.Reposition();
        // Colors, countdowns and purchase counts are applied right away instead of waiting for the
        // next second tick in Update.
        UpdateTime();
    }

    private void InitTag(GameObject vObj, Tab_RMB vRMB)
    {
        // The row ID is kept as the object name. UpdateTime and OnClickTag read it back with
        // int.Parse.
        vObj.name = vRMB.ID.ToString();
        int limitStage = 0;
        // limitStage tells which purchase condition failed: 1 means the VIP level is too low, 2
        // means the player level is too low.
        if (!CanBuyItemByLimit(vRMB, out limitStage))
        {
            vObj.transform.Find("LimitInfo").gameObject.SetActive(true);
            switch (limitStage)
            {
                case 1:
                    vObj.transform.Find("LimitInfo/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{64005}", vRMB.BuyVipLimit);
                    break;
                case 2:
                    vObj.transform.Find("LimitInfo/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{64006}", Utils.GetLvlString(vRMB.BuyLevelLimit, true));
                    break;
            }
        }
        else
        {
            vObj.transform.Find("LimitInfo").gameObject.SetActive(false);
        }

        // Row 0 always shows LimitInfo with its own text, replacing whatever the limit check above
        // set.
        if (vRMB.ID == 0)
        {
            vObj.transform.Find("LimitInfo").gameObject.SetActive(true);
            vObj.transform.Find("LimitInfo/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{64013}", vRMB.BuyVipLimit);
        }
        if (vRMB.ID == 0)
        {
            int num1 = 0;
            int num2 = 0;
            int num3 = 0;
            // Only rows 0 and 1800 get a red point here. It is lit when the matching
            // PlayerDataPool flag is set and the row can still be bought, and all other rows keep
            // the template's state.
            vObj.transform.Find("RedPoint").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint_0yuan && CanBuyItemByRefresh(vRMB, out num1, out num2, out num3));
        }
        if (vRMB.ID == 1800)
        {
            int num4 = 0;
            int num5 = 0;
            int num6 = 0;
            vObj.transform.Find("RedPoint").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint_18yuan && CanBuyItemByRefresh(vRMB, out num4, out num5, out num6));
        }
        // OldMoney of 0 means there is no original price, so the discount badge and the old-price
        // label are hidden.
        if (vRMB.OldMoney == 0)
        {
            vObj.transform.Find("PriceInfo/DisCount").gameObject.SetActive(false);
            vObj.transform.Find("PriceInfo/Price/OldLabel").gameObject.SetActive(false);
        }
        else
        {
            vObj.transform.Find("PriceInfo/DisCount").gameObject.SetActive(true);
            vObj.transform.Find("PriceInfo/Price/OldLabel").gameObject.SetActive(true);
            // ID acts as the current price in the same units as OldMoney. For example, ID 1800 and
            // OldMoney 3600 give 1800*10/3600 = 5. Integer division drops any fraction.
            vObj.transform.Find("PriceInfo/DisCount/Label").GetComponent<UILabel>().text = (vRMB.ID * 10 / vRMB.OldMoney).ToString() + StrDictionary.GetClientDictionaryString("#{64009}");
            vObj.transform.Find("PriceInfo/Price/OldLabel").GetComponent<UILabel>().text = (vRMB.OldMoney / 100).ToString();
        }
        // ID divided by 100 is the displayed price, so ID 1800 shows 18.
        vObj.transform.Find("PriceInfo/Price/NowLabel").GetComponent<UILabel>().text = (vRMB.ID / 100).ToString() + StrDictionary.GetClientDictionaryString("#{64010}");
        vObj.transform.Find("BaseInfo/Name").GetComponent<UILabel>().text = vRMB.Name;
        vObj.transform.Find("BaseInfo/Icon").GetComponent<UISprite>().spriteName = vRMB.Icon;
        vObj.transform.Find("Xin").gameObject.SetActive(IsXin(vRMB));
        // The price table is repositioned at once because the label texts and visibility just
        // changed.
        vObj.transform.Find("PriceInfo/Price").GetComponent<UITable>().repositionNow = true;
        vObj.transform.Find("PriceInfo/Price").GetComponent<UITable>().Reposition();
    }

    private void UpdateAllRedPoint()
    {
        // Any lit red point among the tags stops the scan without raising the event.
        for (int i = 0; i < m_TagList.transform.childCount; i++)
        {
            if (m_TagList.transform.GetChild(i).Find("RedPoint").gameObject.activeSelf)
            {
                return;
            }
        }
        // The event is raised only when no tag has an active red point, including when there are
        // no tags at all.
        CEventManager.Instance.FireEvent(EEventType.ET_RMB_Gift_RedPoint);
    }

    private void SetTimeByLabel(UILabel vLabel, TimeSpan vTimeSpan)
    {
        // Spans of one day or more show only the day count, using a dictionary string.
        if (vTimeSpan.Days >= 1)
        {
            vLabel.text = StrDictionary.GetClientDictionaryString("#{64004}", vTimeSpan.Days);
            return;
        }
        // Shorter spans are shown as zero-padded hh:mm:ss. For example, 3 h 5 min 9 s gives
        // "03:05:09".
        vLabel.text = vTimeSpan.Hours.ToString("00") + ":" + vTimeSpan.Minutes.ToString("00") + ":" + vTimeSpan.Seconds.ToString("00");
    }

    private bool CanBuyItemByLimit(Tab_RMB vCurRMB, out int nStage)
    {
        nStage = 0;
        bool result = true;
        // The VIP check comes first, so when both VIP and level are too low, only stage 1 is
        // reported.
        if (vCurRMB.BuyVipLimit > GameManager.gameManager.PlayerDataPool.VipLvl)
        {
            nStage = 1;
            result = false;
        }
        else
        {
            if (vCurRMB.BuyLevelLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
            {
                nStage = 2;
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Decides whether the row's purchase count for the current period is below LimitValue. It also
    /// outputs the limit, the current count and the refresh type so UpdateTime can label the tag.
    /// </summary>
    private bool CanBuyItemByRefresh(Tab_RMB vCurRMB, out int MaxNum, out int NowNum, out int RefreshType)
    {
        bool result = true;
        int missionDataById = -1;
        int num = -1;
        RefreshType = vCurRMB.RefreshType;
        MaxNum = 0;
        NowNum = 0;
        // Types 1 to 3 differ only in the reset period passed to CheckRefreshTime: day, week or
        // month. Any type outside 1 to 4 counts as buyable, with MaxNum and NowNum left at 0.
        switch (vCurRMB.RefreshType)
        {
            case 1:
                // A negative MDId means there is no stored counter, and the row is treated as not
                // buyable.
                if (vCurRMB.MDId < 0)
                {
                    result = false;
                }
                else
                {
                    MaxNum = vCurRMB.LimitValue;
                    missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vCurRMB.MDId);
                    // The stored value packs several fields. For a value of 12345,
                    // CheckRefreshTime receives 12, the comparison below uses 123, and the count
                    // is 45 (value % 100).
                    num = TimeCheckHelp.CheckRefreshTime(missionDataById / 1000, ERefreshType.ERT_EveryDay);
                    // If the packed period does not match what CheckRefreshTime returns, NowNum
                    // stays 0 and the row stays buyable, so the count counts as reset.
                    if (missionDataById / 100 == num)
                    {
                        NowNum = missionDataById % 100;
                        if (missionDataById % 100 >= vCurRMB.LimitValue)
                        {
                            result = false;
                        }
                    }
                }
                break;
            case 2:
                if (vCurRMB.MDId < 0)
                {
                    result = false;
                }
                else
                {
                    MaxNum = vCurRMB.LimitValue;
                    missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vCurRMB.MDId);
                    num = TimeCheckHelp.CheckRefreshTime(missionDataById / 1000, ERefreshType.ERT_EveryWeek);
                    if (missionDataById / 100 == num)
                    {
                        NowNum = missionDataById % 100;
                        if (missionDataById % 100 >= vCurRMB.LimitValue)
                        {
                            result = false;
                        }
                    }
                }
                break;
            case 3:
                if (vCurRMB.MDId < 0)
                {
                    result = false;
                }
                else
                {
                    MaxNum = vCurRMB.LimitValue;
                    missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vCurRMB.MDId);
                    num = TimeCheckHelp.CheckRefreshTime(missionDataById / 1000, ERefreshType.ERT_EveryMonth);
                    if (missionDataById / 100 == num)
                    {
                        NowNum = missionDataById % 100;
                        if (missionDataById % 100 >= vCurRMB.LimitValue)
                        {
                            result = false;
                        }
                    }
                }
                break;
            case 4:
                if (vCurRMB.MDId < 0)
                {
                    result = false;
                }
                else
                {
                    MaxNum = vCurRMB.LimitValue;
                    missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vCurRMB.MDId);
                    // Type 4 has no reset period: the whole stored value is the lifetime count.
                    NowNum = missionDataById;
                    if (missionDataById >= vCurRMB.LimitValue)
                    {
                        result = false;
                    }
                }
                break;
        }
        return result;
    }

    private bool CanShowItemByBuyTime(Tab_RMB vCurRMB)
    {
        bool result = true;
        // A negative MDId hides the row. A stored count at or above LimitValue hides it too.
        if (vCurRMB.MDId < 0)
        {
            result = false;
        }
        else if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vCurRMB.MDId) >= vCurRMB.LimitValue)
        {
            result = false;
        }
        return result;
    }

    private bool CanShowItemByTime(Tab_RMB vCurRMB)
    {
        bool result = false;
        // If either time is -1, no sale window applies and the row is always shown.
        if (vCurRMB.OnSaleTime != -1L && vCurRMB.OffSaleTime != -1L)
        {
            // The times are digit-packed: the last two digits are minutes, then hour, day and
            // month, and the leading digits plus 2000 give the year. An out-of-range field makes
            // the DateTime constructor throw.
            DateTime dateTime = new DateTime((int)(vCurRMB.OnSaleTime / 100000000L + 2000L), (int)(vCurRMB.OnSaleTime / 1000000L % 100L), (int)(vCurRMB.OnSaleTime / 10000L % 100L), (int)(vCurRMB.OnSaleTime / 100L % 100L), (int)(vCurRMB.OnSaleTime % 100L), 0);
            DateTime dateTime2 = new DateTime((int)(vCurRMB.OffSaleTime / 100000000L + 2000L), (int)(vCurRMB.OffSaleTime / 1000000L % 100L), (int)(vCurRMB.OffSaleTime / 10000L % 100L), (int)(vCurRMB.OffSaleTime / 100L % 100L), (int)(vCurRMB.OffSaleTime % 100L), 0);
            // Server time is treated as milliseconds, and multiplying by 10000 turns it into
            // 100-nanosecond DateTime ticks counted from year 1.
            DateTime dateTime3 = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
            // Both bounds are strict, so the row is hidden at the exact on-sale and off-sale
            // instants.
            if (dateTime3 > dateTime && dateTime3 < dateTime2)
            {
                result = true;
            }
        }
        else
        {
            result = true;
        }
        return result;
    }

    private bool CanShowItemByLvl(Tab_RMB vCurRMB)
    {
        bool result = true;
        // A row with a predecessor stays hidden until the predecessor's first-purchase mission
        // flag is set. If the predecessor row cannot be found, this check is skipped.
        if (vCurRMB.LastGiftId != -1)
        {
            Tab_RMB tab_RMB = DataInstance<Tab_RMB>.Instance.GetDataById(vCurRMB.LastGiftId);
            if (tab_RMB != null && !GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)tab_RMB.FirstFlagId))
            {
                result = false;
            }
        }
        if (vCurRMB.ShowLevelLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            result = false;
        }
        if (vCurRMB.ShowVipLimit > GameManager.gameManager.PlayerDataPool.VipLvl)
        {
            result = false;
        }
        // The max limits are exclusive. For example, ShowLevelLimit 30 and ShowLevelLimitMax 60
        // show the row for levels 30 to 59.
        if (vCurRMB.ShowLevelLimitMax <= GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            result = false;
        }
        if (vCurRMB.ShowVipLimitMax <= GameManager.gameManager.PlayerDataPool.VipLvl)
        {
            result = false;
        }
        return result;
    }

    private void UpdateTime()
    {
        for (int i = 0; i < m_TagList.transform.childCount; i++)
        {
            GameObject tagObj = m_TagList.transform.GetChild(i).gameObject;
            if (tagObj != null)
            {
                // The tag's name holds its row ID, set in InitTag. Rows no longer in the table are
                // skipped.
                Tab_RMB dataById = DataInstance<Tab_RMB>.Instance.GetDataById(int.Parse(tagObj.name));
                if (dataById != null)
                {
                    int maxNum = -1;
                    int nowNum = -1;
                    int refreshType = -1;
                    if (!CanBuyItemByRefresh(dataById, out maxNum, out nowNum, out refreshType))
                    {
                        tagObj.transform.Find("BaseInfo/Icon").GetComponent<UISprite>().color = Color.gray;
                        tagObj.transform.Find("PriceInfo/DisCount").GetComponent<UISprite>().color = Color.gray;
                        tagObj.transform.Find("Bg/BottomBg").GetComponent<UISprite>().color = Color.gray;
                        // This overlay also marks the tag as unavailable: OnClickTag ignores
                        // clicks while it is active.
                        tagObj.transform.Find("Sprite").gameObject.SetActive(true);
                        tagObj.transform.Find("PriceInfo/LimitNum_1").gameObject.SetActive(true);
                        tagObj.transform.Find("PriceInfo/LimitNum_2").gameObject.SetActive(false);
                        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
                        // The span starts at zero, so refresh type 4 and unknown types show
                        // "00:00:00".
                        TimeSpan vTimeSpan = now - now;
                        switch (refreshType)
                        {
                            case 1:
                                // Each countdown runs to the next reset boundary from the helpers
                                // below: the next day, the next Monday or the next month start.
                                vTimeSpan = GetNextDayDate() - now;
                                break;
                            case 2:
                                vTimeSpan = GetNextMondayDate() - now;
                                break;
                            case 3:
                                vTimeSpan = GetNextMonthDate() - now;
                                break;
                        }
                        SetTimeByLabel(tagObj.transform.Find("PriceInfo/LimitNum_1").GetComponent<UILabel>(), vTimeSpan);
                    }
                    else
                    {
                        tagObj.transform.Find("BaseInfo/Icon").GetComponent<UISprite>().color = Color.white;
                        tagObj.transform.Find("PriceInfo/DisCount").GetComponent<UISprite>().color = Color.white;
                        tagObj.transform.Find("Bg/BottomBg").GetComponent<UISprite>().color = Color.white;
                        tagObj.transform.Find("Sprite").gameObject.SetActive(false);
                        tagObj.transform.Find("PriceInfo/LimitNum_1").gameObject.SetActive(false);
                        tagObj.transform.Find("PriceInfo/LimitNum_2").gameObject.SetActive(true);
                        switch (refreshType)
                        {
                            // Type -1 hides the purchase count.
                            case -1:
                                tagObj.transform.Find("PriceInfo/LimitNum_2").gameObject.SetActive(false);
                                break;
                            case 1:
                                tagObj.transform.Find("PriceInfo/LimitNum_2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{64000}", nowNum, maxNum);
                                break;
                            case 2:
                                tagObj.transform.Find("PriceInfo/LimitNum_2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{64001}", nowNum, maxNum);
                                break;
                            case 3:
                                tagObj.transform.Find("PriceInfo/LimitNum_2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{64002}", nowNum, maxNum);
                                break;
                            case 4:
                                tagObj.transform.Find("PriceInfo/LimitNum_2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{64003}", nowNum, maxNum);
                                break;
                        }
                    }
                }
            }
        }
    }

    public void OnClickTag(GameObject m_Go)
    {
        int rmbId = int.Parse(m_Go.name);
        Tab_RMB dataById = DataInstance<Tab_RMB>.Instance.GetDataById(rmbId);
        if (dataById == null)
        {
            return;
        }
        // Tags marked unavailable by UpdateTime cannot be opened.
        if (m_Go.transform.Find("Sprite").gameObject.activeSelf)
        {
            return;
        }
        // Opening a tag clears its red point, and for rows 0 and 1800 also the stored flag, so
        // later rebuilds leave it off.
        m_Go.transform.Find("RedPoint").gameObject.SetActive(false);
        if (dataById.ID == 0)
        {
            GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint_0yuan = false;
        }
        if (dataById.ID == 1800)
        {
            GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint_18yuan = false;
        }
        UpdateTruePanel(rmbId);
        // This runs after the red point is cleared, so the event fires when this was the last lit
        // tag.
        UpdateAllRedPoint();
    }

    private void OnClickCloseSmallPanel(GameObject m_Go)
    {
        // Resetting CurRMBID makes a later buy click look up row -1 instead of the last opened
        // row.
        CurRMBID = -1;
        m_SmallPanel.SetActive(false);
    }

    private void UpdateTruePanel(int RMBNum)
    {
        Tab_RMB dataById = DataInstance<Tab_RMB>.Instance.GetDataById(RMBNum);
        if (dataById == null)
        {
            return;
        }
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        // Rows whose purchases are used up do not open the sub-panel, and CurRMBID keeps its
        // previous value.
        if (!CanBuyItemByRefresh(dataById, out num, out num2, out num3))
        {
            return;
        }
        // Row 0 uses a different buy-button caption from paid rows.
        m_SmallPanel.transform.Find("BuyBtn/Label").GetComponent<UILabel>().text = ((RMBNum == 0) ? StrDictionary.GetClientDictionaryString("#{64015}") : StrDictionary.GetClientDictionaryString("#{64014}"));
        m_SmallPanel.SetActive(true);
        // CurRMBID is set only after the checks above pass, so OnClickBuy acts on the row that was
        // last opened.
        CurRMBID = RMBNum;
        // Items from a previous opening are removed before this row's items are added.
        NGUITools.DestroyChildren(m_SmallPanel.transform.Find("ItemList/Scrollview/Grid"));
        // The sect item is chosen by MenPai / 10 - 1. For example, MenPai 30 picks index 2. A
        // value of 0 or below adds no sect item.
        if (dataById.MenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1] > 0)
        {
            CItem cItem = new CItem();
            cItem.ItemId = dataById.MenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1];
            cItem.ItemCount = dataById.MenPaiItemCount;
            cItem.BindFlag = true;
            GameObject menPaiItemObj = NGUITools.AddChild(m_SmallPanel.transform.Find("ItemList/Scrollview/Grid").gameObject, m_SmallPanel.transform.Find("Item").gameObject);
            menPaiItemObj.SetActive(true);
            this.CheckAndAddComp<UIItemCtrl>(menPaiItemObj).ChangeItem(cItem);
            this.CheckAndAddComp<UIItemCtrl>(menPaiItemObj).m_ShowGetPath = false;
            this.CheckAndAddComp<UIItemCtrl>(menPaiItemObj).SetShowGetWay(false);
        }
        // ItemCountList is read at the same index as ItemIdList, and ids of 0 or below are
        // skipped.
        for (int i = 0; i < dataById.ItemIdList.Count; i++)
        {
            if (dataById.ItemIdList[i] > 0)
            {
                CItem cItem2 = new CItem();
                cItem2.ItemId = dataById.ItemIdList[i];
                cItem2.ItemCount = dataById.ItemCountList[i];
                cItem2.BindFlag = true;
                GameObject itemObj = NGUITools.AddChild(m_SmallPanel.transform.Find("ItemList/Scrollview/Grid").gameObject, m_SmallPanel.transform.Find("Item").gameObject);
                itemObj.SetActive(true);
                this.CheckAndAddComp<UIItemCtrl>(itemObj).ChangeItem(cItem2);
                this.CheckAndAddComp<UIItemCtrl>(itemObj).m_ShowGetPath = false;
                this.CheckAndAddComp<UIItemCtrl>(itemObj).SetShowGetWay(false);
            }
        }
        m_SmallPanel.transform.Find("ItemList/Scrollview/Grid").GetComponent<UIGrid>().Reposition();
    }

    private void OnClickBuy(GameObject m_Go)
    {
        Tab_RMB dataById = DataInstance<Tab_RMB>.Instance.GetDataById(CurRMBID);
        if (dataById == null)
        {
            return;
        }
        int num = -1;
        // When a limit fails, only a tip is shown and the sub-panel stays open.
        if (!CanBuyItemByLimit(dataById, out num))
        {
            switch (num)
            {
                case 1:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{64007}", dataById.BuyVipLimit));
                    break;
                case 2:
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{64008}", Utils.GetLvlString(dataById.BuyLevelLimit, true)));
                    break;
            }
        }
        else
        {
            // Row 0 sends a reward request of type 13 with parameter -1 instead of starting a
            // payment.
            if (dataById.ID == 0)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType cG_RewardType = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
                cG_RewardType.Type = 13;
                cG_RewardType.nParam1 = -1;
                NetworkSystem.Instance.SendMessage(cG_RewardType);
            }
            else
            {
                PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
                LoginData loginInfo = GameManager.gameManager.LoginInfo;
                // ID is passed as the amount and ID / 100 as the displayed price, so ID 1800
                // passes 1800 and 18.
                ChanConnector.Pay(dataById.Name, dataById.ID, 1, dataById.ID / 100, dataById.Name, playerDataPool.Money.GetMoney_YuanBao(), Singleton<ObjManager>.Instance.MainPlayer.GUID.ToString(), playerDataPool.MainPlayerBaseAttr.Level, playerDataPool.MainPlayerBaseAttr.RoleName, loginInfo.AccData.m_nServerId.ToString(), loginInfo.AccData.m_strServerName, "Vip" + playerDataPool.VipLvl);
            }
            // The sub-panel closes once either request has been sent.
            m_SmallPanel.SetActive(false);
        }
    }

    private bool IsXin(Tab_RMB vRMB)
    {
        bool result = true;
        // Once the row's first-purchase flag is set, the new badge goes away.
        if (vRMB.FirstFlagId > 0 && GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)vRMB.FirstFlagId))
        {
            result = false;
        }
        else
        {
            // A negative OnSaleTime means there is no sale start, so there is no badge.
            if (vRMB.OnSaleTime < 0L)
            {
                result = false;
            }
            else
            {
                // CreateTime is taken directly as DateTime ticks, unlike server time, which is
                // scaled by 10000.
                DateTime dateTime = new DateTime(GameManager.gameManager.PlayerDataPool.CreateTime).AddDays(1.0);
                DateTime dateTime2 = new DateTime((int)(vRMB.OnSaleTime / 100000000L + 2000L), (int)(vRMB.OnSaleTime / 1000000L % 100L), (int)(vRMB.OnSaleTime / 10000L % 100L), (int)(vRMB.OnSaleTime / 100L % 100L), (int)(vRMB.OnSaleTime % 100L), 0).AddDays(1.0);
                DateTime dateTime3 = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
                // The badge is removed only when both a day has passed since the sale started and
                // a day has passed since CreateTime.
                if (dateTime2 < dateTime3 && dateTime < dateTime3)
                {
                    result = false;
                }
            }
        }
        return result;
    }

    private DateTime GetNextMondayDate()
    {
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // These three steps clear the minute, hour and second fields of the current server time.
        dateTime = dateTime.AddMinutes(-dateTime.Minute);
        dateTime = dateTime.AddHours(-dateTime.Hour);
        dateTime = dateTime.AddSeconds(-dateTime.Second);
        // DayOfWeek counts Sunday as 0, so Sunday gives -1 here and is mapped to 6. Sunday then
        // goes back 6 days to Monday and forward 7 days, landing on the next day.
        int daysSinceMonday = (int)(dateTime.DayOfWeek - DayOfWeek.Monday);
        if (daysSinceMonday == -1)
        {
            daysSinceMonday = 6;
        }
        TimeSpan value = new TimeSpan(daysSinceMonday, 0, 0, 0);
        // For example, Wednesday: daysSinceMonday is 2, back to Monday, plus 7 gives next Monday 00:00.
        return dateTime.Subtract(value).AddDays(7.0);
    }

    private DateTime GetNextMonthDate()
    {
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        dateTime = dateTime.AddMinutes(-dateTime.Minute);
        dateTime = dateTime.AddHours(-dateTime.Hour);
        dateTime = dateTime.AddSeconds(-dateTime.Second);
        // This moves back to the 1st of the month, so the 17th goes back 16 days, and AddMonths
        // then gives the 1st of the next month.
        dateTime = dateTime.AddDays(1 - dateTime.Day);
        return dateTime.AddMonths(1);
    }

    private DateTime GetNextDayDate()
    {
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        dateTime = dateTime.AddMinutes(-dateTime.Minute);
        dateTime = dateTime.AddHours(-dateTime.Hour);
        dateTime = dateTime.AddSeconds(-dateTime.Second);
        // The time of day is cleared first, so adding one day gives the start of the next day.
        return dateTime.AddDays(1.0);
    }

    public override void Dispose()
    {
        // Dispose runs the hide cleanup first, which removes the ET_RMB_Gift subscription and
        // clears the red-point flags, then drops the shown and hidden listeners.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIShown, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIHidden, HandleOnDisable);
    }
}
