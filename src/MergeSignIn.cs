/*
 * Builds the MergeSignIn activity panel: a countdown to the sign-in end time, a description, the
 * date span, and one MergeSignInItem row per award entry between the StartId and EndId of base row
 * 13. Awake binds the prefab references and fills the panel only while the sign-in window is open,
 * then subscribes to tab lazy-load events. While the panel is enabled, each
 * Update_MergedSignRecordEvent makes UpdateShopInfo ask every row to refresh its state from
 * mission data. Update refreshes the countdown every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Games.GlobeDefine;
using Games.Item;
using Games.Mission;
using Shark;

public class MergeSignIn : ComponentBase
{
    private UILabel m_TimeLable;
    UIGrid m_RewardGrid;
    GameObject m_RewardObj;
    private UISprite m_Icon;
    private UILabel m_DayInfo;
    private UILabel m_Dic;
    private UILabel m_TimeInfo;
    /// <summary>
    /// InitPanel runs before the event subscriptions, so the rows exist before any record update
    /// can reach UpdateShopInfo.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        InitPanel();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Enalbe, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Disable, HandleOnDisable);
    }
    /// <summary>
    /// Binds fixed AttributeList slots: the grid and row template from the GameObject list, and the
    /// day, description, time-info and countdown labels from label slots 0–3.
    /// </summary>
    private void InitInspector()
    {
        AttributeList rAttr = rootTransform.GetComponent<AttributeList>();
        List<GameObject> rList = rAttr.m_lstGameObj;
        m_RewardGrid = rList[0].GetComponent<UIGrid>();
        m_RewardObj = rList[1];
        List<UISprite> rUISprite = rAttr.m_lstSprite;
        m_Icon = rUISprite[0];
        List<UILabel> lUILabel = rAttr.m_lstLabel;
        m_DayInfo = lUILabel[0];
        m_Dic = lUILabel[1];
        m_TimeInfo = lUILabel[2];
        m_TimeLable = lUILabel[3];
        List<UIButton> ub = rAttr.m_lstUIButton;
    }
    /// <summary>
    /// Mirrors Awake: drops the record-event subscription and the lazy-load handlers, then nulls
    /// the fields so CountDown and UpdateShopInfo return early.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Enalbe, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Disable, HandleOnDisable);
        AttributeList rAttr = rootObj.GetComponent<AttributeList>();


        m_RewardGrid = null;
        m_RewardObj = null;
        m_Icon = null;
        m_DayInfo = null;
        m_Dic = null;
        m_TimeInfo = null;
        m_TimeLable = null;
    }
    
    /// <summary>
    /// Only the lazy-load event naming this panel's root toggles the record-update subscription.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.Update_MergedSignRecordEvent, UpdateShopInfo);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.Update_MergedSignRecordEvent, UpdateShopInfo);
    }
    public override void Update()
    {
        CountDown();
    }
    public void CountDown()
    {
        if (m_TimeLable == null)
            return;
        DateTime endTime = GameManager.gameManager.ServerCfg.MergeSignInEndTime;
        // Multiplying by 10,000 converts a millisecond value into 100 ns DateTime ticks.
        DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curTime < endTime)
        {
            TimeSpan ts = endTime - curTime;
            // The day part appears only when at least one whole day remains; the other parts are
            // TimeSpan components, so they run 0–23 and 0–59.
            if (ts.Days != 0)
                m_TimeLable.text = ts.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                                   + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            else
                m_TimeLable.text = ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                                 + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
        }
        else
        {
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }
    /// <summary>
    /// True from the sign-in start time inclusive until the end time, exclusive.
    /// </summary>
    public bool IsOpenActivitySignIn()
    {
        ServerConfig rServer = GameManager.gameManager.ServerCfg;
        DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curTime >= rServer.MergeSignInStartTime && curTime < rServer.MergeSignInEndTime)
            return true;
        else
            return false;
    }
    public void InitPanel()
    {
        var server = GameManager.gameManager.ServerCfg;

        if (!IsOpenActivitySignIn())
            return;

        InitRightPanel();

    }
    /// <summary>
    /// Does nothing without base row 13; otherwise sets the description, the date span and the
    /// reward rows.
    /// </summary>
    public void InitRightPanel()
    {
        Tab_XianYuShengHuiBase rInfo = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(13);
        if (rInfo == null)
        {
            return;
        }

        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + rInfo.DicId + "}");

    
        // The last day shown is one day before the end time, so a window ending exactly seven days
        // after its start displays its final date as six days after the start.
        DateTime endTime = GameManager.gameManager.ServerCfg.MergeSignInEndTime.AddDays(-1);
        DateTime startTime = GameManager.gameManager.ServerCfg.MergeSignInStartTime;
        m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}",startTime.Month,startTime.Day,endTime.Month,endTime.Day);


        int StartId = rInfo.StartId;
        // Clearing the grid first keeps a second call from duplicating rows.
        NGUITools.DestroyChildren(m_RewardGrid.transform);
        // StartId itself is not loaded; rows StartId+1 to EndId get indexes 1 upward, so StartId
        // 100 and EndId 107 give indexes 1–7. A missing row is skipped but its index is not
        // reused.
        for (int i = rInfo.StartId + 1; i <= rInfo.EndId; i++)
        {
            Tab_XianYuShengHuiAward rdItem = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetDataById(i);
            if (rdItem == null)
                continue;
            GameObject rObj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
            MergeSignInItem p = CheckAndAddComp<MergeSignInItem>(rObj);
            p.InitReward(rdItem, (i - StartId));
        }
        m_RewardGrid.Reposition();
    }
    /// <summary>
    /// True when bit Index of EMDI_MergedSignInFlag is clear; a flag of 8 makes Index 3 return
    /// false and any other index from 0 to 31 return true. C# masks the shift count to five bits,
    /// so Index 35 tests bit 3.
    /// </summary>
    public bool GetTreasureRecord1(int Index)
    {
        int RecordFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MergedSignInFlag);
        if ((RecordFlag & (1 << Index)) == 0)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Grid children without a MergeSignInItem are skipped; the rest recompute their own state.
    /// </summary>
    public void UpdateShopInfo()
    {
        if (m_RewardGrid == null)
            return;
        for (int i = 0; i < m_RewardGrid.GetChildList().Count; i++)
        {
            MergeSignInItem p = ComponetFactory.Inst.GetComponent<MergeSignInItem>(m_RewardGrid.GetChildList()[i].gameObject, null);
            if (p != null)
                p.SetLingQu();
        }
    }

    /// <summary>
    /// Static form of the same bit test on EMDI_MergedSignInFlag, usable without a panel instance.
    /// </summary>
    public static bool GetTreasureRecord(int Index)
    {
        int RecordFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MergedSignInFlag);
        if ((RecordFlag & (1 << Index)) == 0)
            return true;
        else
            return false;
    }


    /// <summary>
    /// Copies all Tab_XianYuQmlh rows into a new list in table enumeration order.
    /// </summary>
    public static List<Tab_XianYuQmlh> GetRewardList()
    {
        List<Tab_XianYuQmlh> rInfo = new List<Tab_XianYuQmlh>();

        var lst = DataInstance<Tab_XianYuQmlh>.Instance.GetData();
        foreach (KeyValuePair<int, Tab_XianYuQmlh> item in lst)
        {
            Tab_XianYuQmlh entry = item.Value;
            rInfo.Add(entry);
        }
        return rInfo;
    }
}
