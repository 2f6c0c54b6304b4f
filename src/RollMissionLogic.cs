/*
 * Builds the lucky-roll mission panel. It shows a text line holding a mission value and a grid of
 * RollMissionItem rows, one per Tab_LuckyRollMission entry, each showing the award row picked by
 * world level and score limit. The list is built only while server time is inside the lucky-roll
 * window. The go button opens the roll view inside that window and shows a tip outside it. While
 * shown, the panel listens for UI_UpdateCastScore and then makes every row recompute its state.
 */
using System;
using System.Collections.Generic;

using Shark;
using UnityEngine;
using Games.Item;

public class RollMissionLogic : ComponentBase
{
    private UIScrollView m_RewardList;
    private UIGrid m_RewardGrid;
    private GameObject m_RewardObj;
    private UILabel m_Dic;
    private UILabel m_TimeLable;

    public override void Awake()
    {
        InitInspector();
        
        InitPanel();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ShowPrefabComplete, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnCloseWindow, HandleOnDisable);
    }

    private void InitInspector()
    {
        AttributeList vPrefabInspectorVariable = rootTransform.GetComponent<AttributeList>();

        var vGameObjectList = vPrefabInspectorVariable.m_lstGameObj;
        // This prefab keeps the grid in slot 0 and the scroll view in slot 1, the reverse of the
        // festival panel's layout.
        m_RewardList = vGameObjectList[1].GetComponent<UIScrollView>();
        m_RewardGrid = vGameObjectList[0].GetComponent<UIGrid>();
        m_RewardObj = vGameObjectList[2];

        var vSpriteList = vPrefabInspectorVariable.m_lstSprite;

        var vLabelList = vPrefabInspectorVariable.m_lstLabel;
        m_Dic = vLabelList[0];
        m_TimeLable = vLabelList[1];

        var uiBtnList = vPrefabInspectorVariable.m_lstUIButton;
        // Button slot 1 opens the roll view; slot 0 is not hooked here.
        uiBtnList[1].onClick.Add(new EventDelegate(OnClickGoToRoll));
    }

    public override void Dispose()
    {
        // Drops the score listener before unregistering the window events, mirroring Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ShowPrefabComplete, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnCloseWindow, HandleOnDisable);
        AttributeList vPrefabInspectorVariable = rootObj.GetComponent<AttributeList>();

        m_RewardList = null;
        m_RewardGrid = null;
        m_RewardObj = null;
        m_Dic = null;
        m_TimeLable = null;
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.UI_UpdateCastScore, UpdateShopInfo);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_UpdateCastScore, UpdateShopInfo);
    }

    /// <summary>
    /// Update is empty, so CountDown is not driven from here.
    /// </summary>
    public override void Update()
    {
    }

    public void OnClickGoToRoll()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime vCurTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        // The start is inclusive and the end exclusive, the same window IsOpenActivitySignIn uses;
        // outside it, a tip is shown instead.
        if (vCurTime >= serverCfg.LuckyRollStartTime && vCurTime < serverCfg.LuckyRollEndTime)
        {
            CEventManager.Instance.FireEvent(EEventType.LuckyRoll_Show);
        }
        else
        {
            MessageTipManager.ShowTips(8521);
        }

    }

    /// <summary>
    /// Same formatting as the festival countdown but against LuckyRollEndTime; days appear only
    /// when nonzero.
    /// </summary>
    public void CountDown()
    {
        if (m_TimeLable == null)
        {
            return;
        }
        DateTime vEndTime = GameManager.gameManager.ServerCfg.LuckyRollEndTime;
        DateTime vCurTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if (vCurTime < vEndTime)
        {
            TimeSpan timeSpan = vEndTime - vCurTime;
            if (timeSpan.Days != 0)
            {
                m_TimeLable.text = timeSpan.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + timeSpan.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + timeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + timeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = timeSpan.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + timeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + timeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    public bool IsOpenActivitySignIn()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime vCurTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if (vCurTime >= serverCfg.LuckyRollStartTime && vCurTime < serverCfg.LuckyRollEndTime)
        {
            return true;
        }

        return false;
    }
    
    public void InitPanel()
    {
        if (IsOpenActivitySignIn() == false)
        {
            return;
        }

        InitRightPanel();
    }
    
    public void InitRightPanel()
    {
        // The current MD_MissionRevel_8 value is inserted into the dictionary text. This is set
        // even when the base row is missing.
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{139003}",
            GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(int)EMissionDataId.MD_MissionRevel_8));
        // Row 26 identifies this activity and must match the XianYuId passed to GetBonusStage.
        Tab_XianYuShengHuiBase vActBean = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(26);
        if (vActBean == null)
        {
            return;
        }

        //奖励
        NGUITools.DestroyChildren(m_RewardGrid.transform);

        // StartWordLevelMd names the mission data slot that holds the level used to choose award
        // tiers.
        int vLevel = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vActBean.StartWordLevelMd);
        
        foreach (var item in DataInstance<Tab_LuckyRollMission>.Instance.GetData().Values)
        {
            // AwardIndex -1 limits matches to award rows whose ParmSec is -1. ScoreLimit filters
            // on Parm only when it is positive.
            Tab_XianYuShengHuiAward vReward = GetBonusStage(26, -1, vLevel, item.ScoreLimit);
            if (vReward == null)
            {
                // A mission with no matching award stops the whole build: later missions get no
                // row, and Reposition and ResetPosition are skipped.
                return;
            }
            GameObject vChildObj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
            RollMissionItem vboss = CheckAndAddComp<RollMissionItem>(vChildObj);
            // Rows are keyed by the mission's ID, not by the award id.
            vboss.InitReward(vReward, item.ID);
        }
        m_RewardGrid.Reposition();
        m_RewardList.ResetPosition();
    }

    /// <summary>
    /// Walks the award table in enumeration order, skipping rows that fail the Parm filter (applied
    /// only when IndexParam &gt; 0) or whose ParmSec or XianYuId differ. Each remaining row with
    /// LevelLimit at or below WorldLevel replaces the previous pick, and the first remaining row
    /// above it ends the search. Example: matching rows with limits 0, 50 and 100, in that order,
    /// return the 50 row for WorldLevel 60 and null for WorldLevel -1.
    /// </summary>
    public Tab_XianYuShengHuiAward GetBonusStage(int XianYuId, int AwardIndex, int WorldLevel, int IndexParam = -1)
    {
        Tab_XianYuShengHuiAward vReward = null;
        foreach (var item in DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData().Values)
        {
            if (IndexParam > 0 && IndexParam != item.Parm)
            {
                continue;
            }
            if (item.ParmSec != AwardIndex || item.XianYuId != XianYuId)
            {
                continue;
            }
            if (WorldLevel < item.LevelLimit)
            {
                break;
            }
            vReward = item;
        }

        return vReward;
    }

    /// <summary>
    /// The same login-count and bit test as the festival panel; the static GetTreasureRecord below
    /// reads the MD_FestivalSignin slot.
    /// </summary>
    public bool IsLingQu(int Index)
    {

        int recordNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(int)EMissionDataId.MD_NewLoginNum);
        if (Index > recordNum)
        {
            return false;
        }
        else if (!GetTreasureRecord(Index))
        {
            return false;
        }
        return true;
    }

    public bool GetTreasureRecord1(int Index)
    {

        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (EMissionDataId)EMissionDataId.MD_Tencent_NoviceGift) & ((int)1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Refreshes each grid child's RollMissionItem, when present, through its SetLingQu.
    /// </summary>
    public void UpdateShopInfo()
    {
        if (m_RewardGrid == null)
        {
            return;
        }
        for (int i = 0; i < m_RewardGrid.GetChildList().Count; ++i)
        {
            RollMissionItem vItem = ComponetFactory.Inst.GetComponent<RollMissionItem>(m_RewardGrid.GetChildList()[i].gameObject);
            if (vItem != null)
            {
                vItem.SetLingQu();
            }
        }

    }

    /// <summary>
    /// True when bit Index of the MD_FestivalSignin value is clear.
    /// </summary>
    public static bool GetTreasureRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(int)EMissionDataId.MD_FestivalSignin) & ((int)1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects every Tab_XianYuQmlh row into a new list.
    /// </summary>
    public static List<Tab_XianYuQmlh> GetRewardList()
    {
        List<Tab_XianYuQmlh> vLingquList = new List<Tab_XianYuQmlh>();
        foreach (var kv in DataInstance<Tab_XianYuQmlh>.Instance.GetData())
        {
            var vLingqu = kv.Value;
            vLingquList.Add(vLingqu);
        }
        return vLingquList;
    }
}
