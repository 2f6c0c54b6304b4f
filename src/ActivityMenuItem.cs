/*
 * Drives one button of the top-right activity menu from a Tab_ActivityBase row. InitItem binds the
 * row, sets icon, object name, countdown seconds and screen position. Update then counts down each
 * frame, redraws the label through FormatTime and hands the item back through TimeOut when time
 * runs out. The red dot is refreshed once per server minute in Tikc_Minute, on charge in
 * Tick_Xianyu, and by broadcast events in CheckAllRedPoint and CloseActivityMenuRedPoint.
 * ItemBtnOnClick routes a click by ID and SearchType to a UI, NPC path search, mission or network
 * request. Awake must run before InitItem, because InitItem uses the widgets that InitInspector
 * binds.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Mission;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class ActivityMenuItem : ComponentBase
{
    /// <summary>
    /// Named values for Tab_ActivityBase.SearchType. The click switch in ItemBtnOnClick compares
    /// the raw integers, for example 1 starts an NPC path search, 7 sends the YunGou request and 9
    /// the ladder request.
    /// </summary>
    private enum ESearchType
    {
        Type_UI = 0,
        Type_NPC,
        Type_WeiZhenTianXia,
        Type_Pvp,
        Type_Guild,
        Type_RiChang,
        /// <summary>
        /// The explicit 7 skips 6, so the members after it count on as 8 through 15.
        /// </summary>
        Type_YunGou = 7,
        Type_TreasurePlace,
        Type_Ladder,
        Type_ChangeJob,
        Type_TianXingBaoGe,
        Type_XianShiQiangGou,
        Type_JingCaiHuoDong,
        Type_DuanWu,
        Type_FIFAWorldCup,
        /// <summary>
        /// The explicit 17 skips 16, so Type_Chiji becomes 18, the value that case 18 in
        /// ItemBtnOnClick opens UI 439 for.
        /// </summary>
        Type_NationalDay = 17,
        Type_Chiji
    }

    /// <summary>
    /// Named values for Tab_ActivityBase.ShowType. The list builders compare raw 0 (player level
    /// against ShowLevel) and raw 1 (realm AdvancedData.ID against ShowLevel); any other value
    /// hides the row.
    /// </summary>
    private enum EActivityShowType
    {
        Type_Level = 0,
        Type_Realm
    }

    /// <summary>
    /// Matched against Tab_ActivityType.Id in CheckRedPoing_Activity. Type_TimeLimit is 2 and
    /// Type_Festival 3; type rows with an Id that has no member here add nothing to the red-dot
    /// result.
    /// </summary>
    private enum EActivityType
    {
        Type_Daily = 1,
        Type_TimeLimit,
        Type_Festival,
        Type_FindReward = 7,
        Type_YongHengBaoKu = 8
    }

    /// <summary>
    /// Bound from slot 0 of the attribute list in InitInspector; InitItem sets its sprite from
    /// MenuIcon.
    /// </summary>
    private UISprite m_ActivityIcon;

    /// <summary>
    /// Countdown text written by FormatTime; InitItem shows it for every row and then hides it
    /// again for IDs 1000, 1009, 1010 and 1012.
    /// </summary>
    private UILabel m_TimeLimit;

    /// <summary>
    /// Slot 2 of the attribute list. It is shown for ActivityType 1000 rows whose ID is not yet in
    /// CacheActivityIds, shown for ID 1002 once the minute tick's day trigger passes, and hidden on
    /// click.
    /// </summary>
    private GameObject m_EffectRoot;

    /// <summary>
    /// The red dot. Tick_Xianyu, Tikc_Minute, CheckAllRedPoint, CloseActivityMenuRedPoint, InitItem
    /// and TimeOut all write it; the last write wins.
    /// </summary>
    private GameObject m_RedPoint;

    /// <summary>
    /// Bubble from slot 4, made visible by ActivityTip and hidden again on the next click.
    /// </summary>
    private GameObject m_QiPao;

    private UILabel m_QiPaoLabel;

    /// <summary>
    /// Gates both the countdown in Update and the part of ItemBtnOnClick after the ID-specific
    /// branches. InitItem sets it true. It is cleared when a countdown ends outside preview, for
    /// IDs 1000 and 1009, or when m_Data is null.
    /// </summary>
    public bool IsActiveTime;

    /// <summary>
    /// Set by bCharge on ET_Finish_Charge and consumed once by the next Update, which runs
    /// Tick_Xianyu and clears it. While IsActiveTime is false the flag waits unconsumed.
    /// </summary>
    public bool IsCharge;

    /// <summary>
    /// Preview flag. InitItem can only turn it on. Update turns it off once fewer than 60 seconds
    /// remain (firing ET_ActivityPrepareFinish) or when the countdown goes below zero.
    /// </summary>
    public bool IsPreview;

    /// <summary>
    /// Horizontal spacing per menu slot, set to 58 in InitAttr. InitItem places the item at x =
    /// -nIndex * 58, so index 3 lands at -174.
    /// </summary>
    private int COMMON_WIDTH;

    /// <summary>
    /// Starts at -1 so the first Tikc_Minute call always does its work, since a DateTime minute is
    /// always 0 to 59.
    /// </summary>
    private int m_nLastTickMinute;

    /// <summary>
    /// Seconds left on the countdown. InitItem sets it, Update subtracts Time.deltaTime every
    /// frame, and FormatTime renders it.
    /// </summary>
    private double m_fResidueTime;

    /// <summary>
    /// Row driving this item. Most branches key on its ID, and ItemBtnOnClick also reads
    /// SearchType, UIID, JoinLimit and the NPC target fields.
    /// </summary>
    private Tab_ActivityBase m_Data;

    public Tab_ActivityBase ActivityData
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
        }
    }

    /// <summary>
    /// Runs first in Awake so the spacing and the minute sentinel are set before anything reads
    /// them.
    /// </summary>
    private void InitAttr()
    {
        COMMON_WIDTH = 58;
        m_nLastTickMinute = -1;
    }

    /// <summary>
    /// Relies on a fixed slot order in the AttributeList: 0 icon, 1 countdown label, 2 effect root,
    /// 3 red dot, 4 bubble, 5 bubble label. Each field is filled only while still null, so a second
    /// call keeps the existing references.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> lstGameObj = attrList.m_lstGameObj;
        if (m_ActivityIcon == null)
        {
            m_ActivityIcon = lstGameObj[0].GetComponent<UISprite>();
        }
        if (m_TimeLimit == null)
        {
            m_TimeLimit = lstGameObj[1].GetComponent<UILabel>();
        }
        if (m_EffectRoot == null)
        {
            m_EffectRoot = lstGameObj[2];
            // The effect root must have a direct child named ZhuanEffect; otherwise the
            // .gameObject access fails before the remaining slots are bound.
            CheckAndAddComp<ZhuanEffect>(m_EffectRoot.transform.Find("ZhuanEffect").gameObject);
        }
        if (m_RedPoint == null)
        {
            m_RedPoint = lstGameObj[3];
        }
        if (m_QiPao == null)
        {
            m_QiPao = lstGameObj[4];
        }
        if (m_QiPaoLabel == null)
        {
            m_QiPaoLabel = lstGameObj[5].GetComponent<UILabel>();
        }
        // Clearing before adding leaves exactly one ItemBtnOnClick handler on button 0, however
        // often InitInspector runs.
        attrList.m_lstUIButton[0].onClick.Clear();
        attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(ItemBtnOnClick));
    }

    /// <summary>
    /// Binding must come before HandleOnEnable because the subscribed handlers touch m_RedPoint.
    /// Calling HandleOnEnable with the item's own name subscribes it at once, as if the menu had
    /// just been enabled. Later enable and disable broadcasts then switch those three subscriptions
    /// on and off.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        HandleOnEnable(base.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnTopRightActivityMenuOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnTopRightActivityMenuOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Acts only when IsEqualObjName accepts the broadcast string. InitItem renames the root object
    /// to BtnName, "ActivityBtn" or "ZhuanZhiBtn", so the name a broadcast must carry can change
    /// after InitItem.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str))
        {
            CEventManager.Instance.RegisterEvent(EEventType.ET_LIMITTIMEACTIVITYUPDATE, CheckAllRedPoint);
            CEventManager.Instance.RegisterEvent(EEventType.ET_Finish_Charge, bCharge);
            CEventManager.Instance.RegisterEvent<int, bool>(EEventType.ET_CLOSEACTIVITYMENURED, CloseActivityMenuRedPoint);
        }
    }

    /// <summary>
    /// Mirror of HandleOnEnable; it removes the same three handlers under the same name test.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str))
        {
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_LIMITTIMEACTIVITYUPDATE, CheckAllRedPoint);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_Finish_Charge, bCharge);
            CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.ET_CLOSEACTIVITYMENURED, CloseActivityMenuRedPoint);
        }
    }

    /// <summary>
    /// Removes the ActivityTip handler that InitItem registers only for ID 1000; Dispose calls it
    /// last.
    /// </summary>
    private void OnDestroy()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_RechargeActivityTip, ActivityTip);
    }

    /// <summary>
    /// Undoes Awake in reverse. It drops the three menu-state handlers through HandleOnDisable with
    /// the current root name, then the enable and disable listeners, then the tip listener.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(base.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnTopRightActivityMenuOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnTopRightActivityMenuOnDisable, HandleOnDisable);
        OnDestroy();
    }

    /// <summary>
    /// The countdown runs only while IsActiveTime is set. The ID-specific red-dot work below also
    /// runs only then, and it runs in the same frame even after TimeOut.
    /// </summary>
    public override void Update()
    {
        if (IsActiveTime)
        {
            m_fResidueTime -= UnityEngine.Time.deltaTime;
            if (m_fResidueTime >= 0.0)
            {
                FormatTime();
                // Example: with IsPreview set and 60.01 s left, a 0.02 s frame leaves 59.99, so
                // the prepare-finished event fires once and the countdown goes on as a normal one.
                if (IsPreview && m_fResidueTime <= 60.0)
                {
                    IsPreview = false;
                    CEventManager.Instance.FireEvent(EEventType.ET_ActivityPrepareFinish);
                }
            }
            else if (!IsPreview)
            {
                // Outside preview a negative remainder ends the countdown and hands the item to
                // TimeOut, which recycles it unless its ID is 1000 or 1009.
                IsActiveTime = false;
                TimeOut();
            }
            else
            {
                // In preview a negative remainder only leaves preview. IsActiveTime stays true, so
                // the next frame, still negative, takes the TimeOut branch above.
                IsPreview = false;
            }
            if (m_Data == null)
            {
                // Without a row there is nothing to count down for, so the item goes inactive.
                IsActiveTime = false;
            }
            else
            {
                if (IsCharge)
                {
                    Tick_Xianyu();
                    IsCharge = false;
                }
                // Called every frame, but Tikc_Minute only does work when the server minute
                // differs from the last one recorded.
                Tikc_Minute();
            }
        }
    }

    /// <summary>
    /// The event handler only raises a flag, so the red-dot work in Tick_Xianyu runs inside the
    /// next Update rather than in the event dispatch.
    /// </summary>
    public void bCharge()
    {
        IsCharge = true;
    }

    /// <summary>
    /// Hides the dot, then sets it again only when m_Data.ID is RechargeActivityBaseId, 1013 or
    /// AllPeopleActivityBaseId and GetRedPointByActivityBaseId agrees. For any other ID the dot
    /// ends hidden. If two of these IDs are equal, the later check decides.
    /// </summary>
    public void Tick_Xianyu()
    {
        if (m_Data != null)
        {
            m_RedPoint.SetActive(false);
            ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
            if (m_Data.ID == serverCfg.RechargeActivityBaseId)
            {
                if (GetRedPointByActivityBaseId(serverCfg.RechargeActivityBaseId))
                {
                    if (!m_RedPoint.activeSelf)
                    {
                        m_RedPoint.SetActive(true);
                    }
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
            if (m_Data.ID == 1013)
            {
                if (GetRedPointByActivityBaseId(1013))
                {
                    if (!m_RedPoint.activeSelf)
                    {
                        m_RedPoint.SetActive(true);
                    }
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
            if (m_Data.ID == serverCfg.AllPeopleActivityBaseId)
            {
                if (GetRedPointByActivityBaseId(serverCfg.AllPeopleActivityBaseId))
                {
                    if (!m_RedPoint.activeSelf)
                    {
                        m_RedPoint.SetActive(true);
                    }
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs its body at most once per change of the server minute. It hides the dot, then
    /// re-evaluates it for the row's ID from the matching manager or GetRedPointByActivityBaseId
    /// check. IDs without a branch end with the dot hidden.
    /// </summary>
    public void Tikc_Minute()
    {
        if (!(m_RedPoint == null) && m_Data != null)
        {
            DateTime curServerDateTime = TimeCheckHelp.GetCurServerDateTime();
            if (m_nLastTickMinute != curServerDateTime.Minute)
            {
                // Clearing first means every ID-specific branch below starts from a hidden dot,
                // and a failed check leaves it hidden.
                m_RedPoint.SetActive(false);
                m_nLastTickMinute = DateTime.Now.Minute;
                if (m_Data.ID == 1002)
                {
                    // For ID 1002 a passing day trigger for 1800 only shows the effect; the dot
                    // depends on the separate 2100 trigger below.
                    if (TimeCheckHelp.IsTrigger(ETriggerType.Type_Day, 1800))
                    {
                        m_EffectRoot.SetActive(true);
                    }
                    if (TimeCheckHelp.IsTrigger(ETriggerType.Type_Day, 2100))
                    {
                        // The stored mission value is divided by 1000 to get a day stamp; for
                        // example 1234567 gives 1234, with the lower three digits dropped.
                        int rankingDayStamp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.Mission_PVP_RankingData) / 1000;
                        int todayStamp = TimeCheckHelp.CheckRefreshTime(rankingDayStamp, ERefreshType.RefreshType_Day);
                        // The dot is shown only when CheckRefreshTime returns the stamp unchanged
                        // for the day refresh type and the PVP reward flag is not set.
                        if (rankingDayStamp == todayStamp && !GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.Mission_PVPIsReward) && !m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                }
                if (m_Data.ID == 1012)
                {
                    if (GameManager.gameManager.UpAndRedPointManager.CheckDailyRecharge())
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1015)
                {
                    if (GameManager.gameManager.UpAndRedPointManager.CheckFesInvest())
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1016)
                {
                    if (GameManager.gameManager.UpAndRedPointManager.CheckSpringFestivalRedPacket())
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1003)
                {
                    if (GetRedPointByActivityBaseId(1003))
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1004)
                {
                    if (GetRedPointByActivityBaseId(1004))
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1005)
                {
                    if (GetRedPointByActivityBaseId(1005))
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 50)
                {
                    if (GameManager.gameManager.UpAndRedPointManager.CheckLadderRedPoint())
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1008)
                {
                    if (GetRedPointByActivityBaseId(1008))
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1013)
                {
                    if (GetRedPointByActivityBaseId(1013))
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 1010)
                {
                    if (GameManager.gameManager.UpAndRedPointManager.CheckWorldCupRedPoint())
                    {
                        if (!m_RedPoint.activeSelf)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
                if (m_Data.ID == 55)
                {
                    // For ID 55 the return value of the check is not read here, so the dot stays
                    // as it was cleared above.
                    GameManager.gameManager.UpAndRedPointManager.CheckMemoryChallengeRedPoint();
                }
                if (m_Data.ID == 1000)
                {
                    // ID 1000 reuses CheckAllRedPoint, which also folds in the avatar conditions.
                    CheckAllRedPoint();
                }
                if (m_Data.ID == 1009)
                {
                    // Unlike the branches above, this one writes the dot without checking
                    // activeSelf first; the result is the same.
                    if (GameManager.gameManager.UpAndRedPointManager.IsChangeJobRedPoint())
                    {
                        m_RedPoint.SetActive(true);
                    }
                    else
                    {
                        m_RedPoint.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tries each known activity-ID rule in order and returns true at the first one whose ID
    /// matches and whose manager check passes. A match whose check fails falls through to later
    /// rules, so an ID equal to several ServerConfig fields gets each of their checks. Any ID
    /// matching no rule gives false.
    /// </summary>
    public bool GetRedPointByActivityBaseId(int ActivityId)
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        if (ActivityId == serverCfg.RechargeActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckActivityReCharge())
        {
            return true;
        }
        if (ActivityId == serverCfg.AllPeopleActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckActivityAllPeople())
        {
            return true;
        }
        if (ActivityId == 1013)
        {
            // 1013 is a fixed ID here. Either the festival sign-in check or the recharge check is
            // enough to show the dot.
            if (GameManager.gameManager.UpAndRedPointManager.CheckMeFestivalSignIn() || GameManager.gameManager.UpAndRedPointManager.CheckMeActivityReCharge())
            {
                return true;
            }
        }
        if (ActivityId == serverCfg.LuckyRollABId && (GameManager.gameManager.UpAndRedPointManager.CheckRollMission() || GameManager.gameManager.UpAndRedPointManager.CheckRollMission()))
        {
            return true;
        }
        if (ActivityId == serverCfg.SignInActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckFestivalSignIn())
        {
            return true;
        }
        if (ActivityId == serverCfg.FesShopActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckFestivalShop())
        {
            return true;
        }
        if (ActivityId == serverCfg.FesCarnicalActBaseId && GameManager.gameManager.UpAndRedPointManager.CheckFescarnical())
        {
            return true;
        }
        if (ActivityId == serverCfg.OneRechargeActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckOneRechargeRedPoint())
        {
            return true;
        }
        if (ActivityId == serverCfg.OneConsumeActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckOneConsumeRedPoint())
        {
            return true;
        }
        if (ActivityId == serverCfg.TotalConsumeActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckTotalConsumeRedPoint())
        {
            return true;
        }
        if (ActivityId == serverCfg.TotalRechargeActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckTotalRechargeRedPoint())
        {
            return true;
        }
        if (ActivityId == serverCfg.JiuTianActivityBaseId && GameManager.gameManager.UpAndRedPointManager.CheckTreasurePlace())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Handler for ET_CLOSEACTIVITYMENURED. Only the item whose row ID matches acts, and it sets
    /// the dot straight to the given state. The next minute tick or CheckAllRedPoint can overwrite
    /// it.
    /// </summary>
    private void CloseActivityMenuRedPoint(int ActivityId, bool bIsActive)
    {
        if (m_Data != null && m_Data.ID == ActivityId)
        {
            m_RedPoint.SetActive(bIsActive);
        }
    }

    /// <summary>
    /// Handler registered for ID 1000 in InitItem. The bubble is shown for any nType, but only 0, 1
    /// and 2 set its text; other values leave the previous text in place.
    /// </summary>
    private void ActivityTip(int nType)
    {
        m_QiPao.SetActive(true);
        switch (nType)
        {
            case 0:
                m_QiPaoLabel.text = StrDictionary.GetSimpleString(1662298);
                break;
            case 1:
                m_QiPaoLabel.text = StrDictionary.GetSimpleString(1662299);
                break;
            case 2:
                m_QiPaoLabel.text = StrDictionary.GetSimpleString(1662300);
                break;
        }
    }

    /// <summary>
    /// Expects vData to be non-null and InitInspector to have run. Rows whose ActivityType is not
    /// 1000 count down to today's end time. ActivityType 1000 rows pick their end time by ID, and
    /// IDs 1000 and 1009 get no countdown. Early returns skip FormatTime and the positioning at the
    /// end.
    /// </summary>
    public void InitItem(Tab_ActivityBase vData, int nIndex, bool bIsPreview = false)
    {
        // Preview can be switched on here but never off, so re-initialising a preview item with
        // false keeps it in preview.
        if (!IsPreview)
        {
            IsPreview = bIsPreview;
        }
        IsActiveTime = true;
        m_Data = vData;
        m_ActivityIcon.spriteName = vData.MenuIcon;
        m_TimeLimit.gameObject.SetActive(true);
        base.rootObj.name = vData.BtnName;
        // Multiplying by 10000 turns milliseconds into 100 ns ticks. DateTime(long) counts ticks
        // from 1 January 0001, so CurServerTime is read as milliseconds from that origin.
        DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (m_Data.ActivityType != 1000)
        {
            m_EffectRoot.SetActive(false);
            // Only the first end entry is used, and its last four digits are read as HHMM: 2130
            // and 1012130 both give 21:30. Those digits must form a valid time, or the DateTime
            // constructor throws.
            int endHhmm = vData.EndTimeList[0] % 10000;
            DateTime todayEnd = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, endHhmm / 100, endHhmm % 100, 0);
            if (dateTime.Ticks > todayEnd.Ticks)
            {
                // Once today's end has passed the item is recycled at once, and the return skips
                // FormatTime and positioning.
                TimeOut();
                return;
            }
            TimeSpan timeSpan = new TimeSpan(dateTime.Ticks);
            TimeSpan timeSpan2 = new TimeSpan(todayEnd.Ticks);
            TimeSpan timeSpan3 = timeSpan2.Subtract(timeSpan);
            TimeSpan timeSpan4 = timeSpan3.Duration();
            // Example: at 20:45:30 with an end of 21:30, the gap is 2670 s. The past case has
            // already returned, so Duration only guards the sign.
            m_fResidueTime = timeSpan4.TotalSeconds;
        }
        else
        {
            // CacheActivityIds holds IDs clicked in ItemBtnOnClick, so the effect stays on only
            // until the player first clicks this activity.
            if (GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(m_Data.ID))
            {
                m_EffectRoot.SetActive(false);
            }
            else
            {
                m_EffectRoot.SetActive(true);
            }
            ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
            // ID 1000 is a permanent button: no label, no effect and no countdown. IsActiveTime is
            // false so Update skips it, and ItemBtnOnClick handles it before its IsActiveTime
            // gate. Its dot comes straight from CheckRedPoing_Activity.
            if (m_Data.ID == 1000)
            {
                // This registration is removed only in OnDestroy, which Dispose calls.
                CEventManager.Instance.RegisterEvent<int>(EEventType.ET_RechargeActivityTip, ActivityTip);
                base.rootObj.name = "ActivityBtn";
                m_TimeLimit.gameObject.SetActive(false);
                m_EffectRoot.SetActive(false);
                m_fResidueTime = 0.0;
                IsActiveTime = false;
                bool active = CheckRedPoing_Activity();
                m_RedPoint.SetActive(active);
            }
            else if (m_Data.ID == 1009)
            {
                // ID 1009 is handled like ID 1000 without the tip handler and without an initial
                // dot; Tikc_Minute and CheckAllRedPoint set its dot later.
                base.rootObj.name = "ZhuanZhiBtn";
                m_TimeLimit.gameObject.SetActive(false);
                m_EffectRoot.SetActive(false);
                m_fResidueTime = 0.0;
                IsActiveTime = false;
            }
            else if (m_Data.ID == 1001)
            {
                // Rebuilding from the date parts drops sub-second precision. Duration() returns
                // the absolute gap, so an end time already past still gives a positive count.
                DateTime dateTime3 = new DateTime(serverCfg.PetExpCriticalEndTime.Year, serverCfg.PetExpCriticalEndTime.Month, serverCfg.PetExpCriticalEndTime.Day, serverCfg.PetExpCriticalEndTime.Hour, serverCfg.PetExpCriticalEndTime.Minute, serverCfg.PetExpCriticalEndTime.Second);
                TimeSpan timeSpan5 = new TimeSpan(dateTime.Ticks);
                TimeSpan timeSpan6 = new TimeSpan(dateTime3.Ticks);
                TimeSpan timeSpan7 = timeSpan6.Subtract(timeSpan5);
                TimeSpan timeSpan8 = timeSpan7.Duration();
                m_fResidueTime = timeSpan8.TotalSeconds;
            }
            else if (m_Data.ID == 1002)
            {
                TimeSpan timeSpan9 = new TimeSpan(dateTime.Ticks);
                // Counts down to the next server midnight; for example at 22:15:00 the remainder
                // is 6300 s.
                DateTime dateTime4 = dateTime.AddDays(1.0);
                DateTime dateTime5 = new DateTime(dateTime4.Year, dateTime4.Month, dateTime4.Day, 0, 0, 0);
                TimeSpan timeSpan10 = new TimeSpan(dateTime5.Ticks);
                TimeSpan timeSpan11 = timeSpan10.Subtract(timeSpan9);
                TimeSpan timeSpan12 = timeSpan11.Duration();
                m_fResidueTime = timeSpan12.TotalSeconds;
            }
            else if (m_Data.ID == 1003)
            {
                // IDs 1003 to 1008 all get the same maximum from GetRemainTime, since the argument
                // only matters for 1014.
                m_fResidueTime = GetRemainTime(1003);
            }
            else if (m_Data.ID == 1004)
            {
                m_fResidueTime = GetRemainTime(1004);
            }
            else if (m_Data.ID == 1005)
            {
                m_fResidueTime = GetRemainTime(1005);
            }
            else if (m_Data.ID == 1006)
            {
                m_fResidueTime = GetRemainTime(1006);
            }
            else if (m_Data.ID == 1007)
            {
                m_fResidueTime = GetRemainTime(1007);
            }
            else if (m_Data.ID == 1008)
            {
                m_fResidueTime = GetRemainTime(1008);
            }
            else if (m_Data.ID == 1010)
            {
                // The label is hidden for ID 1010, but the countdown still runs and can time the
                // item out.
                m_TimeLimit.gameObject.SetActive(false);
                DateTime dateTime6 = new DateTime(serverCfg.WorldCupEndTime.Year, serverCfg.WorldCupEndTime.Month, serverCfg.WorldCupEndTime.Day, serverCfg.WorldCupEndTime.Hour, serverCfg.WorldCupEndTime.Minute, serverCfg.WorldCupEndTime.Second);
                TimeSpan timeSpan13 = new TimeSpan(dateTime.Ticks);
                TimeSpan timeSpan14 = new TimeSpan(dateTime6.Ticks);
                TimeSpan timeSpan15 = timeSpan14.Subtract(timeSpan13);
                TimeSpan timeSpan16 = timeSpan15.Duration();
                m_fResidueTime = timeSpan16.TotalSeconds;
            }
            else if (m_Data.ID == 1011)
            {
                // EndTime is read as HHMMSS on today's date; for example 203000 gives 20:30:00
                // through /10000, /100%100 and %100.
                DateTime dateTime7 = new DateTime(ServerTimeHelper.CurServerTime * 10000);
                Tab_MarrySceneInfo dataById = DataInstance<Tab_MarrySceneInfo>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.HunLiId);
                if (dataById == null)
                {
                    // Without a wedding row the method returns early and keeps whatever
                    // m_fResidueTime already held, skipping FormatTime and positioning.
                    return;
                }
                TimeSpan timeSpan17 = new DateTime(dateTime7.Year, dateTime7.Month, dateTime7.Day, dataById.EndTime / 10000, dataById.EndTime / 100 % 100, dataById.EndTime % 100) - dateTime7;
                m_fResidueTime = timeSpan17.TotalSeconds;
                // A negative remainder returns early while IsActiveTime is still true, so the next
                // Update frame times the item out.
                if (m_fResidueTime < 0.0)
                {
                    return;
                }
            }
            else if (m_Data.ID == 1012)
            {
                m_TimeLimit.gameObject.SetActive(false);
                // No Duration() here, so an end already past gives a negative remainder and the
                // next Update frame times the item out.
                TimeSpan timeSpan18 = GameManager.gameManager.ServerCfg.DailyRechargeEnd - dateTime;
                m_fResidueTime = timeSpan18.TotalSeconds;
            }
            else if (m_Data.ID == 1013)
            {
                // Uses the later of the merge sign-in and merge recharge end times.
                m_fResidueTime = GetMergeActivityTime();
            }
            else if (m_Data.ID == 1014)
            {
                m_fResidueTime = GetRemainTime(1014);
            }
            else if (m_Data.ID == 1015)
            {
                DateTime dateTime9 = new DateTime(serverCfg.FesInvestEndTime.Year, serverCfg.FesInvestEndTime.Month, serverCfg.FesInvestEndTime.Day, serverCfg.FesInvestEndTime.Hour, serverCfg.FesInvestEndTime.Minute, serverCfg.FesInvestEndTime.Second);
                TimeSpan timeSpan19 = new TimeSpan(dateTime.Ticks);
                TimeSpan timeSpan20 = new TimeSpan(dateTime9.Ticks);
                TimeSpan timeSpan21 = timeSpan20.Subtract(timeSpan19);
                TimeSpan timeSpan22 = timeSpan21.Duration();
                m_fResidueTime = timeSpan22.TotalSeconds;
            }
            else if (m_Data.ID == 1016)
            {
                DateTime dateTime10 = new DateTime(serverCfg.SpringFestivalRedPacketET.Year, serverCfg.SpringFestivalRedPacketET.Month, serverCfg.SpringFestivalRedPacketET.Day, serverCfg.SpringFestivalRedPacketET.Hour, serverCfg.SpringFestivalRedPacketET.Minute, serverCfg.SpringFestivalRedPacketET.Second);
                TimeSpan timeSpan23 = new TimeSpan(dateTime.Ticks);
                TimeSpan timeSpan24 = new TimeSpan(dateTime10.Ticks);
                TimeSpan timeSpan25 = timeSpan24.Subtract(timeSpan23);
                TimeSpan timeSpan26 = timeSpan25.Duration();
                m_fResidueTime = timeSpan26.TotalSeconds;
            }
        }
        // Renders the initial remainder, then places the item by index, for example nIndex 2 at x
        // = -116.
        FormatTime();
        base.rootObj.transform.localPosition = new Vector3(-nIndex * COMMON_WIDTH, 0f, 0f);
    }

    /// <summary>
    /// Takes the later of the two merge end times, with 1970-01-01 as the starting floor, and
    /// returns the seconds from now until it. The result is negative when both have passed.
    /// </summary>
    public double GetMergeActivityTime()
    {
        DateTime latestEnd = new DateTime(1970, 1, 1);
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        if (latestEnd < serverCfg.MergeSignInEndTime)
        {
            latestEnd = serverCfg.MergeSignInEndTime;
        }
        if (latestEnd < serverCfg.MergeReChargeEndTime)
        {
            latestEnd = serverCfg.MergeReChargeEndTime;
        }
        return (latestEnd - now).TotalSeconds;
    }

    /// <summary>
    /// For any ID other than 1014, returns seconds until the latest of a fixed set of ServerConfig
    /// end times, so every such ID gets the same value. For 1014 only SealEnd counts, and only when
    /// SealActivityBaseId is 1014. Otherwise the 1970 floor stays and the large negative result
    /// times the item out.
    /// </summary>
    public double GetRemainTime(int ActivityBaseId)
    {
        // The 1970 floor means end times before it never count.
        DateTime latestEnd = new DateTime(1970, 1, 1);
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        if (ActivityBaseId != 1014)
        {
            if (latestEnd < serverCfg.ActivityRechargeEnd)
            {
                latestEnd = serverCfg.ActivityRechargeEnd;
            }
            if (latestEnd < serverCfg.ActivityFireWorksEnd)
            {
                latestEnd = serverCfg.ActivityFireWorksEnd;
            }
            if (latestEnd < serverCfg.ActivityAllPeopleEnd)
            {
                latestEnd = serverCfg.ActivityAllPeopleEnd;
            }
            if (latestEnd < serverCfg.ActivityRankEnd)
            {
                latestEnd = serverCfg.ActivityRankEnd;
            }
            if (latestEnd < serverCfg.TreasurePlaceEndTime)
            {
                latestEnd = serverCfg.TreasurePlaceEndTime;
            }
            if (latestEnd < serverCfg.OneRechargeEndTime)
            {
                latestEnd = serverCfg.OneRechargeEndTime;
            }
            if (latestEnd < serverCfg.OneConsumeEndTime)
            {
                latestEnd = serverCfg.OneConsumeEndTime;
            }
            if (latestEnd < serverCfg.TotalRechargeEndTime)
            {
                latestEnd = serverCfg.TotalRechargeEndTime;
            }
            if (latestEnd < serverCfg.TotalConsumeEndTime)
            {
                latestEnd = serverCfg.TotalConsumeEndTime;
            }
            // The TianXingBaoGe end counts only for players of level 60 or more; lower levels
            // ignore it even if it is the latest.
            if (latestEnd < serverCfg.TianXingBaoGeEndTime && GameManager.gameManager.PlayerDataPool.AttrData.Level >= 60)
            {
                latestEnd = serverCfg.TianXingBaoGeEndTime;
            }
            if (latestEnd < serverCfg.XianShiQiangGouEndTime)
            {
                latestEnd = serverCfg.XianShiQiangGouEndTime;
            }
            if (latestEnd < serverCfg.FestivalSignInEnd)
            {
                latestEnd = serverCfg.FestivalSignInEnd;
            }
            if (latestEnd < serverCfg.LuckyRollEndTime)
            {
                latestEnd = serverCfg.LuckyRollEndTime;
            }
            if (latestEnd < serverCfg.FestivalMonsterEnd)
            {
                latestEnd = serverCfg.FestivalMonsterEnd;
            }
            if (latestEnd < serverCfg.FestivalDropEnd)
            {
                latestEnd = serverCfg.FestivalDropEnd;
            }
            if (latestEnd < serverCfg.FestivalShopEnd)
            {
                latestEnd = serverCfg.FestivalShopEnd;
            }
            if (latestEnd < serverCfg.SpringFestivalShopEndTime)
            {
                latestEnd = serverCfg.SpringFestivalShopEndTime;
            }
            if (latestEnd < serverCfg.FesCarnivalEndTime)
            {
                latestEnd = serverCfg.FesCarnivalEndTime;
            }
            if (latestEnd < serverCfg.FesGroupPointEndTime)
            {
                latestEnd = serverCfg.FesGroupPointEndTime;
            }
            if (latestEnd < serverCfg.FesRandomShopEndTime)
            {
                latestEnd = serverCfg.FesRandomShopEndTime;
            }
            if (latestEnd < serverCfg.MergeExpAddEndTime)
            {
                latestEnd = serverCfg.MergeExpAddEndTime;
            }
            if (latestEnd < serverCfg.ExpAddEndTime)
            {
                latestEnd = serverCfg.ExpAddEndTime;
            }
            if (latestEnd < serverCfg.SnowCarvinalEndTime)
            {
                latestEnd = serverCfg.SnowCarvinalEndTime;
            }
        }
        else if (latestEnd < serverCfg.SealEnd && serverCfg.SealActivityBaseId == ActivityBaseId)
        {
            // 1014 skips the whole list above and considers only the seal end.
            latestEnd = serverCfg.SealEnd;
        }
        return (latestEnd - now).TotalSeconds;
    }

    /// <summary>
    /// Picks one of three formats by size. Above 24 hours it shows whole hours, so 93600 s gives
    /// "26h". Above one hour it shows hours and two-digit minutes, so 3725 s gives "1h02m".
    /// Otherwise it shows minutes and two-digit seconds, so 125 gives "2m05s" and 45 gives "45s".
    /// </summary>
    public void FormatTime()
    {
        if (m_fResidueTime / 60.0 / 60.0 > 24.0)
        {
            // The cast binds before the divisions, so they are integer divisions that truncate
            // toward zero.
            int hours = (int)m_fResidueTime / 60 / 60;
            m_TimeLimit.text = hours + "h";
        }
        else if (m_fResidueTime / 60.0 / 60.0 > 1.0)
        {
            int totalMinutes = (int)m_fResidueTime / 60;
            int hours = totalMinutes / 60;
            int minutes = totalMinutes % 60;
            if (hours > 0)
            {
                // Minutes below 10 get a leading zero so the field is always two digits wide, for
                // example "3h07m".
                m_TimeLimit.text = hours + "h" + ((minutes > 9) ? (minutes + "m") : ("0" + minutes + "m"));
            }
            else
            {
                m_TimeLimit.text = minutes + "m";
            }
        }
        else
        {
            int totalSeconds = (int)m_fResidueTime;
            int minutes = totalSeconds / 60;
            int seconds = totalSeconds % 60;
            if (minutes > 0)
            {
                // Seconds below 10 get a leading zero, for example "4m03s".
                m_TimeLimit.text = minutes + "m" + ((seconds > 9) ? (seconds + "s") : ("0" + seconds + "s"));
            }
            else
            {
                m_TimeLimit.text = seconds + "s";
            }
        }
    }

    /// <summary>
    /// IDs 1000 and 1009 are never recycled. Every other item with a row has its dot hidden and is
    /// handed to the menu's RecycleItem, so a recycled item does not carry a visible dot.
    /// </summary>
    private void TimeOut()
    {
        if (m_Data != null && m_Data.ID != 1000 && m_Data.ID != 1009)
        {
            if (m_RedPoint.activeSelf)
            {
                m_RedPoint.SetActive(false);
            }
            TopRightActivityMenuUILogic.Instance.RecycleItem(this);
        }
    }

    /// <summary>
    /// Plays the click sound and hides the bubble and effect, then checks the other-world rule. IDs
    /// 1000 and 1009 open their UI and return. IDs 1011 and 1014 open theirs and go on to the
    /// general path, which needs IsActiveTime. The general path records the click, checks the
    /// level, dispatches on SearchType and then fires ET_CloseActivityRedPoing.
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22001);
        if (m_QiPao.activeSelf)
        {
            m_QiPao.SetActive(false);
        }
        if (m_EffectRoot.activeSelf)
        {
            m_EffectRoot.SetActive(false);
        }
        // A row that does not support the other world stops here when Utils.IsInOtherWorld reports
        // true. ID 1000 is exempt from this check.
        if (!m_Data.IsSupportOtherWorld && m_Data.ID != 1000 && ixlavo.hotfix.Utils.IsInOtherWorld(true, m_Data.ID))
        {
            return;
        }
        if (m_Data.ID == 1000)
        {
            // ID 1000 opens UI 142 and, once it is shown, fires ET_WATVIEWTYPECHANGE with 1.
            UIManager.ShowUI(142, delegate
            {
                CEventManager.Instance.FireEvent(EEventType.ET_WATVIEWTYPECHANGE, 1);
            });
            return;
        }
        else if (m_Data.ID == 1009)
        {
            UIManager.ShowUI(243);
            return;
        }
        else if (m_Data.ID == 1011)
        {
            // ID 1011 opens UI 396 on tab 2 and then also takes the general path below.
            UIManager.ShowUI(396, delegate
            {
                CEventManager.Instance.FireEvent(EEventType.ET_MARRY_TABTYPE, 2);
            });
        }
        if (m_Data.ID == 1014)
        {
            // The panel's component is added or found inside the show callback, after UI 424
            // exists, and initialised with this row.
            UIManager.ShowUI(424, delegate
            {
                GameObject uIByUIInfo = UIManager.GetUIByUIInfo(424);
                CheckAndAddComp<LevelSealCopySceneEnterPanelLogic>(uIByUIInfo).InitEnterPanel(m_Data);
            });
        }
        // Items whose countdown has stopped, or that have no row, do nothing further on click.
        if (!IsActiveTime || m_Data == null)
        {
            return;
        }
        // Recording the ID marks the activity as seen. The list builders then skip it for the
        // aggregate dot, and InitItem no longer shows its effect.
        if (m_Data.IsRedPoint && !GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(m_Data.ID))
        {
            GameManager.gameManager.PlayerDataPool.CacheActivityIds.Add(m_Data.ID);
        }
        // Below JoinLimit the click only shows a tip that begins with the required level, and
        // nothing is dispatched or fired.
        if (m_Data.JoinLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            MessageTipManager.ShowTips(m_Data.JoinLimit + StrDictionary.GetSimpleString(1662301));
        }
        else
        {
            // SearchType is compared as raw integers; see ESearchType for the names.
            switch (m_Data.SearchType)
            {
                case 0:
                    switch (m_Data.UIID)
                    {
                        case 73:
                            UIManager.ShowUI(73, OnShowSettingUI);
                            break;
                        case 41:
                        {
                            // The scene is chosen before UI 41 opens. A result of -1 from
                            // GetPerfectGuaJiSceneId falls back to the running scene.
                            UIManager.CloseUI(142);
                            int perfectGuaJiSceneId = MiniMapData.GetPerfectGuaJiSceneId();
                            if (perfectGuaJiSceneId == -1)
                            {
                                GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = GameManager.gameManager.RunningScene;
                            }
                            else
                            {
                                GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = perfectGuaJiSceneId;
                            }
                            UIManager.ShowUI(41);
                            break;
                        }
                        case 223:
                        {
                            // Reads activity row 36's schedule; without that row the click ends
                            // with no event fired.
                            Tab_ActivityBase dataById5 = DataInstance<Tab_ActivityBase>.Instance.GetDataById(36);
                            if (dataById5 == null)
                            {
                                return;
                            }
                            int openIndex = -1;
                            // The loop does not break, so openIndex ends as the last slot whose
                            // begin and end triggers both pass.
                            for (int i = 0; i < dataById5.OpenTimeList.Count; i++)
                            {
                                if (dataById5.OpenTimeList[i] != -1 && dataById5.EndTimeList[i] != -1 && TimeCheck.IsTrigger_BeginTime((ETriggerType)dataById5.OpenTimeType, dataById5.OpenTimeList[i]) && TimeCheck.IsTrigger_EndTime((ETriggerType)dataById5.OpenTimeType, dataById5.EndTimeList[i]))
                                {
                                    openIndex = i;
                                }
                            }
                            if (openIndex != -1)
                            {
                                // If the begin trigger also passes for the open value plus 3 and
                                // the end is not reached, the click sends CG_JugleQuestionAct
                                // instead of opening UI 223.
                                if (TimeCheck.IsTrigger_BeginTime((ETriggerType)dataById5.OpenTimeType, dataById5.OpenTimeList[openIndex] + 3) && TimeCheck.IsTrigger_EndTime((ETriggerType)dataById5.OpenTimeType, dataById5.EndTimeList[openIndex]))
                                {
                                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_JugleQuestionAct message = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JugleQuestionAct();
                                    NetworkSystem.Instance.SendMessage(message);
                                }
                                else
                                {
                                    UIManager.ShowUI(223);
                                }
                            }
                            else
                            {
                                // No open slot in row 36 shows tip 610000 instead.
                                MessageTipManager.ShowTips(610000);
                            }
                            break;
                        }
                        case 385:
                            // A SubUIID of -1 means no sub-menu. Otherwise the UI opens and then
                            // jumps to sub-menu SubUIID + 1.
                            if (m_Data.SubUIID != -1)
                            {
                                UIManager.ShowUI(m_Data.UIID, delegate
                                {
                                    CEventManager.Instance.FireEvent(EEventType.ET_GOTO_SECOND_MENU, m_Data.SubUIID + 1);
                                });
                            }
                            else
                            {
                                UIManager.ShowUI(m_Data.UIID);
                            }
                            break;
                        default:
                            UIManager.ShowUI(m_Data.UIID);
                            break;
                    }
                    break;
                case 1:
                    UIManager.CloseUI(142);
                    // Path-searches to the target NPC position. Scene 100 uses change type 3 and
                    // every other scene type 2. OnSelectNPC receives TargetNpcDataID when the
                    // search completes.
                    GameManager.gameManager.AutoSearch.BuildPath(new AutoSearchPoint(m_Data.TargetNpcSceneID, m_Data.TargetNpcPosX, m_Data.TargetNpcPosZ, -1)
                    {
                        ChangeSenceType = ((m_Data.TargetNpcSceneID != 100) ? 2 : 3)
                    }, true, true, 2f, OnSelectNPC, m_Data.TargetNpcDataID);
                    break;
                case 5:
                {
                    UIManager.CloseUI(142);
                    // An existing round mission is path-searched; a missing one is accepted first.
                    MissionUnit roundMission = GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID);
                    if (roundMission == null)
                    {
                        GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
                    }
                    else
                    {
                        GameManager.gameManager.MissionManager.OnMissionPathSearch(roundMission);
                    }
                    break;
                }
                case 2:
                    UIManager.CloseUI(142);
                    // A MissionID of -1 only closes UI 142. An already held mission shows tip 8710
                    // instead of being accepted again.
                    if (m_Data.MissionID != -1)
                    {
                        if (GameManager.gameManager.MissionManager.GetRoundMission(m_Data.MissionID) == null)
                        {
                            GameManager.gameManager.MissionManager.Mission_Accept(-1, null, m_Data.MissionID);
                        }
                        else
                        {
                            MessageTipManager.ShowTips(8710);
                        }
                    }
                    break;
                case 3:
                    // UI 135 is requested from the server with CG_GetPvpRankData rather than
                    // opened. The return skips the closing ET_CloseActivityRedPoing event.
                    if (m_Data.UIID == 135)
                    {
                        GC_DispatchEventList.CG_GetPvpRankData message2 = new GC_DispatchEventList.CG_GetPvpRankData();
                        NetworkSystem.Instance.SendMessage(message2);
                        return;
                    }
                    else
                    {
                        UIManager.ShowUI(m_Data.UIID);
                    }
                    break;
                case 4:
                    // Guild activities need a GuildId of at least 1. UI 270 is requested from the
                    // server, and UI 100 opens on guild tab 3. Any other UIID does nothing in this
                    // case but still fires the closing event.
                    if (GameManager.gameManager.PlayerDataPool.GuildId < 1)
                    {
                        MessageTipManager.ShowTips(2201);
                        return;
                    }
                    else if (m_Data.UIID == 270)
                    {
                        GC_DispatchEventList.CG_GetGuildBossData message3 = new GC_DispatchEventList.CG_GetGuildBossData();
                        NetworkSystem.Instance.SendMessage(message3);
                        return;
                    }
                    else if (m_Data.UIID == 100)
                    {
                        UIManager.ShowUI(100, delegate
                        {
                            CEventManager.Instance.FireEvent(EEventType.ET_GUILDUITYPECHANGE, 3);
                            CEventManager.Instance.FireEvent(EEventType.ET_GETFRIENDSHOPITEM);
                        });
                    }
                    break;
                case 7:
                {
                    // YunGou is asked of the server with OptType 0 rather than opened locally.
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_YunGou_Ask message4 = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YunGou_Ask();
                    message4.OptType = 0;
                    NetworkSystem.Instance.SendMessage(message4);
                    break;
                }
                case 8:
                    // Search types 8, 11, 12, 13, 14 and 17 all open the same UI 340.
                    UIManager.ShowUI(340);
                    break;
                case 14:
                    UIManager.ShowUI(340);
                    break;
                case 11:
                    UIManager.ShowUI(340);
                    break;
                case 12:
                    UIManager.ShowUI(340);
                    break;
                case 13:
                    UIManager.ShowUI(340);
                    break;
                case 9:
                {
                    // The ladder view is requested from the server with LadderType 1.
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData message = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData();
                    message.LadderType = 1;
                    NetworkSystem.Instance.SendMessage(message);
                    break;
                }
                case 15:
                    UIManager.ShowUI(362);
                    break;
                case 17:
                    UIManager.ShowUI(340);
                    break;
                case 18:
                    UIManager.ShowUI(439);
                    break;
            }
            // Fired after every case that breaks, including unmatched search types, but not after
            // the early returns above.
            CEventManager.Instance.FireEvent(EEventType.ET_CloseActivityRedPoing);
        }
    }

    /// <summary>
    /// vParams[0] must hold a boxed int (the NPC data ID passed to BuildPath), or the unboxing cast
    /// throws. If no character with that role base ID is in the scene, nothing is selected.
    /// </summary>
    private void OnSelectNPC(object[] vParams)
    {
        int baseId = (int)vParams[0];
        Obj_Character obj_Character = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(baseId);
        if (obj_Character != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(obj_Character, true);
        }
    }

    private void OnShowSettingUI(bool bSucc, object[] param)
    {
        // Show callback for UI 73; it fires ET_QieHuanChongLian whatever bSucc is.
        CEventManager.Instance.FireEvent(EEventType.ET_QieHuanChongLian);
    }

    /// <summary>
    /// Handler for ET_LIMITTIMEACTIVITYUPDATE, also called by Tikc_Minute for ID 1000. It writes
    /// the dot only for ID 1000, the four one-off and total recharge and consume config IDs, 1013
    /// and 1009. Other IDs keep their current dot, because this method does not clear it first.
    /// </summary>
    private void CheckAllRedPoint()
    {
        if (m_Data != null)
        {
            if (m_Data.ID == 1000)
            {
                bool showRedPoint = CheckRedPoing_Activity();
                // CheckRedPoing_Activity always runs first, and the avatar checks are evaluated
                // only while the result is still false.
                showRedPoint = (showRedPoint || GameManager.gameManager.PlayerDataPool.ActivityAvatarData.OpenSystenRedPoint || GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CanLevelUp() || GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CanUnLock());
                m_RedPoint.SetActive(showRedPoint);
            }
            ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
            if (m_Data.ID == serverCfg.OneRechargeActivityBaseId)
            {
                if (GetRedPointByActivityBaseId(serverCfg.OneRechargeActivityBaseId))
                {
                    m_RedPoint.SetActive(true);
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
            if (m_Data.ID == serverCfg.OneConsumeActivityBaseId)
            {
                if (GetRedPointByActivityBaseId(serverCfg.OneConsumeActivityBaseId))
                {
                    m_RedPoint.SetActive(true);
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
            if (m_Data.ID == serverCfg.TotalRechargeActivityBaseId)
            {
                if (GetRedPointByActivityBaseId(serverCfg.TotalRechargeActivityBaseId))
                {
                    m_RedPoint.SetActive(true);
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
            if (m_Data.ID == serverCfg.TotalConsumeActivityBaseId)
            {
                if (GetRedPointByActivityBaseId(serverCfg.TotalConsumeActivityBaseId))
                {
                    m_RedPoint.SetActive(true);
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
            if (m_Data.ID == 1013)
            {
                if (GetRedPointByActivityBaseId(1013))
                {
                    if (!m_RedPoint.activeSelf)
                    {
                        m_RedPoint.SetActive(true);
                    }
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
            if (m_Data.ID == 1009)
            {
                if (GameManager.gameManager.UpAndRedPointManager.IsChangeJobRedPoint())
                {
                    m_RedPoint.SetActive(true);
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Scans mission data IDs 751 to 780 inclusive (30 values) and returns true at the first one
    /// whose last two decimal digits are not zero: 1203 gives 3 and counts, 1200 does not.
    /// </summary>
    private bool FindRedPoint()
    {
        bool result = false;
        for (int i = 751; i <= 780; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)i) % 100 != 0)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Works in three stages and returns true at the first hit. It first walks the activity type
    /// table, returning at once if the find-reward or eternal-treasure check passes, and collects
    /// candidate rows. Any candidate that ActivityUtils finds joinable counts next. Last come
    /// today's activity points measured against the point reward table.
    /// </summary>
    private bool CheckRedPoing_Activity()
    {
        Dictionary<int, Tab_ActivityType>.Enumerator enumerator = DataInstance<Tab_ActivityType>.Instance.GetData().GetEnumerator();
        List<Tab_ActivityBase> activityList = new List<Tab_ActivityBase>();
        bool hasFindReward = false;
        bool hasTreasureReward = false;
        while (enumerator.MoveNext())
        {
            Tab_ActivityType value = enumerator.Current.Value;
            List<Tab_ActivityBase> typeList = null;
            switch ((EActivityType)value.Id)
            {
                case EActivityType.Type_Daily:
                    // Type_Daily rows go through GetDailtActivityItemList, Type_Festival rows
                    // through GetTimeLimitActivityItemList, and Type_TimeLimit rows through
                    // GetFestivalActivityItemList.
                    typeList = GetDailtActivityItemList(value.ActiveIDList);
                    break;
                case EActivityType.Type_Festival:
                    typeList = GetTimeLimitActivityItemList(value.ActiveIDList);
                    break;
                case EActivityType.Type_TimeLimit:
                    typeList = GetFestivalActivityItemList(value.ActiveIDList);
                    break;
                case EActivityType.Type_FindReward:
                    hasFindReward = FindRedPoint();
                    break;
                case EActivityType.Type_YongHengBaoKu:
                    hasTreasureReward = EternalTreasureUILogic.IsCanReward();
                    break;
            }
            // The flags are tested right after each type row, so a hit returns before later type
            // rows are enumerated.
            if (hasFindReward)
            {
                return true;
            }
            if (hasTreasureReward)
            {
                return true;
            }
            if (typeList != null)
            {
                activityList.AddRange(typeList);
            }
        }
        if (activityList.Count > 0)
        {
            List<Tab_ActivityBase> joinableList = new List<Tab_ActivityBase>();
            // joinableList is filled through the ref parameter; any entry left in it is enough for
            // the dot.
            ActivityUtils.CheckCanJoinList(activityList, ref joinableList);
            if (joinableList.Count > 0)
            {
                return true;
            }
        }
        int activeMissionValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.Mission_Active);
        // The stored value packs a day stamp and a point count. For example 45678123 gives stamp
        // 45678 and 123 points.
        int dayStamp = activeMissionValue / 1000;
        // Points count only when CheckRefreshTime returns the stamp unchanged for the day refresh
        // type; otherwise the method returns false.
        int todayStamp = TimeCheckHelp.CheckRefreshTime(dayStamp, ERefreshType.RefreshType_Day);
        if (dayStamp == todayStamp)
        {
            float points = activeMissionValue % 1000f;
            if (points != 0f)
            {
                Dictionary<int, Tab_ActivityPoint>.Enumerator pointEnumerator = DataInstance<Tab_ActivityPoint>.Instance.GetData().GetEnumerator();
                while (pointEnumerator.MoveNext())
                {
                    Tab_ActivityPoint pointTab = pointEnumerator.Current.Value;
                    // Only point rows 1 to 5 are checked. Each needs the points to reach
                    // RewardPoint and its paired mission value to end in two zero digits: 300
                    // qualifies, 301 does not. Other row IDs are skipped.
                    switch (pointTab.ID)
                    {
                        case 1:
                            if (points >= pointTab.RewardPoint && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.Mission_TurnPlate) % 100 == 0)
                            {
                                return true;
                            }
                            break;
                        case 2:
                            if (points >= pointTab.RewardPoint && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.Mission_UpLevel) % 100 == 0)
                            {
                                return true;
                            }
                            break;
                        case 3:
                            if (points >= pointTab.RewardPoint && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.Mission_1YuanPurchase) % 100 == 0)
                            {
                                return true;
                            }
                            break;
                        case 4:
                            if (points >= pointTab.RewardPoint && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.Mission_DevilEggsitemsBox) % 100 == 0)
                            {
                                return true;
                            }
                            break;
                        case 5:
                            if (points >= pointTab.RewardPoint && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.Mission_SignIn) % 100 == 0)
                            {
                                return true;
                            }
                            break;
                    }
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Keeps rows that exist, are red-point rows, pass CanInsertActivity, are not covered by
    /// FuLiDaTing, have an ActivityType other than -1, are not in CacheActivityIds and pass the
    /// ShowType gate. IDs of -1 are skipped.
    /// </summary>
    private List<Tab_ActivityBase> GetDailtActivityItemList(List<int> vIdList)
    {
        List<Tab_ActivityBase> list = new List<Tab_ActivityBase>();
        for (int i = 0; i < vIdList.Count; i++)
        {
            if (vIdList[i] == -1)
            {
                continue;
            }
            Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
            if (dataById == null || !dataById.IsRedPoint || !ActivityUtils.CanInsertActivity(dataById))
            {
                continue;
            }
            // With function bit 183 open, a non-empty FuLiDaTing list and enough level, activities
            // that FuLiDaTing lists are left out of this list.
            if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 183) && GameManager.gameManager.PlayerDataPool.FuLiDaTing.FuLiDataList.Count > 0 && GameManager.gameManager.PlayerDataPool.AttrData.Level >= dataById.JoinLimit && GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(vIdList[i]))
            {
                continue;
            }
            // IsRedPoint is already known true at this point, so the test comes down to
            // ActivityType not being -1 and the ID not yet clicked.
            if (dataById.ActivityType != -1 && (!dataById.IsRedPoint || !GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(dataById.ID)))
            {
                bool canShow = false;
                // A ShowType other than 0 or 1 leaves canShow false, so the row is never added.
                switch (dataById.ShowType)
                {
                    case 0:
                        canShow = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= dataById.ShowLevel);
                        break;
                    case 1:
                        canShow = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= dataById.ShowLevel);
                        break;
                }
                if (canShow)
                {
                    list.Add(dataById);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Checks CanJoinAfterSomeDayOpen on the raw ID before loading the row, then applies the same
    /// red-point, cache and ActivityType filters. A row is added when any paired open and end slot
    /// passes both the show gate and its begin trigger, or when OpenTimeType is -1.
    /// </summary>
    private List<Tab_ActivityBase> GetTimeLimitActivityItemList(List<int> vIdList)
    {
        List<Tab_ActivityBase> list = new List<Tab_ActivityBase>();
        for (int i = 0; i < vIdList.Count; i++)
        {
            if (vIdList[i] == -1 || !ActivityUtils.CanJoinAfterSomeDayOpen(vIdList[i]))
            {
                continue;
            }
            Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
            if (!ActivityUtils.CanInsertActivity(dataById) || dataById == null || !dataById.IsRedPoint || GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(dataById.ID) || dataById.ActivityType == -1)
            {
                continue;
            }
            List<bool> windowOpenList = new List<bool>();
            // OpenTimeList and EndTimeList are indexed in parallel, so EndTimeList must be at
            // least as long. Slots with -1 on either side add no entry.
            for (int j = 0; j < dataById.OpenTimeList.Count; j++)
            {
                if (dataById.OpenTimeList[j] != -1 && dataById.EndTimeList[j] != -1)
                {
                    bool canShow = false;
                    switch (dataById.ShowType)
                    {
                        case 0:
                            canShow = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= dataById.ShowLevel);
                            break;
                        case 1:
                            canShow = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= dataById.ShowLevel);
                            break;
                    }
                    if (canShow && TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)dataById.OpenTimeType, dataById.OpenTimeList[j]))
                    {
                        windowOpenList.Add(true);
                    }
                    else
                    {
                        windowOpenList.Add(false);
                    }
                }
            }
            // True as soon as one slot entry is true; an empty list stays false.
            bool anyWindowOpen = false;
            for (int k = 0; k < windowOpenList.Count; k++)
            {
                if (windowOpenList[k])
                {
                    anyWindowOpen = true;
                    break;
                }
                anyWindowOpen = false;
            }
            // An OpenTimeType of -1 includes the row even with no slot entries.
            if (anyWindowOpen || dataById.OpenTimeType == -1)
            {
                list.Add(dataById);
            }
        }
        return list;
    }

    /// <summary>
    /// Same red-point, CanInsertActivity, ActivityType and cache filters as the other builders. A
    /// row is added only when the fixed-time begin trigger for PrepareTime has passed and the
    /// ShowType gate allows it.
    /// </summary>
    private List<Tab_ActivityBase> GetFestivalActivityItemList(List<int> vIdList)
    {
        List<Tab_ActivityBase> list = new List<Tab_ActivityBase>();
        for (int i = 0; i < vIdList.Count; i++)
        {
            if (vIdList[i] == -1)
            {
                continue;
            }
            Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vIdList[i]);
            if (dataById == null || !dataById.IsRedPoint || !ActivityUtils.CanInsertActivity(dataById) || dataById.ActivityType == -1)
            {
                continue;
            }
            if (dataById.IsRedPoint && GameManager.gameManager.PlayerDataPool.CacheActivityIds.Contains(dataById.ID))
            {
                continue;
            }
            bool canShow = false;
            switch (dataById.ShowType)
            {
                case 0:
                    canShow = (GameManager.gameManager.PlayerDataPool.AttrData.Level >= dataById.ShowLevel);
                    break;
                case 1:
                    canShow = (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= dataById.ShowLevel);
                    break;
            }
            // The begin trigger is evaluated before canShow, so it runs even for rows the show
            // gate rejects.
            if (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EFixedTime, dataById.PrepareTime) && canShow)
            {
                list.Add(dataById);
            }
        }
        return list;
    }
}
