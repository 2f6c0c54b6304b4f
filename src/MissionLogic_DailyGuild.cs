/*
 * Drives two round-mission panels, daily and guild, on top of MissionLogic_Round. Awake binds UI
 * parts by fixed list index, hooks the reward button, and listens for name-tagged
 * activate/deactivate events. Activating subscribes to that panel's round-change and reward-change
 * events, and deactivating or Dispose removes them. UpdateCurrentMissionLogic stores the panel's
 * dictionary key, max count and round config id, runs the base update, then loads the round
 * mission for that id and redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;
using Shark;

//每日任务
public class MissionLogic_Daily : MissionLogic_Round
{
    public override void Awake()
    {
        base.Awake();

        // Indices 0 to 7 must match the order in the root's AttributeList; a list shorter than
        // eight entries throws here.
        List<GameObject> objs = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_MissionInfos = CheckAndAddComp<MissionLogic_Infos>(objs[0]);
        m_TipLabel = objs[1].GetComponent<UILabel>();
        m_RewardGroup = objs[2];
        m_RewardGet = objs[3];
        m_NumLabel = objs[4].GetComponent<UILabel>();
        m_TimesLabel = objs[5].GetComponent<UILabel>();
        m_Effect = objs[6];
        m_EffectRoot = objs[7];

        // The reward click goes to the reward group's child named "Active"; if no such child
        // exists, Find returns null and this line throws.
        UIEventListener.Get(m_RewardGroup.transform.Find("Active").gameObject).onClick = OnGetRewardClick;

        // These events carry an object name, and each handler acts only when it matches this root,
        // so several panels can share the same events.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_Mission_SetComponentActive, OnEnable_Daily);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_Mission_SetComponentDisable, OnDisable_Guid);
        // Runs the activate step once with its own name, so the round listeners are live without
        // waiting for the first event.
        OnEnable_Daily(rootObj.name);
    }

    public void OnEnable_Daily(string str)
    {
        if (!IsEqualObjName(str))
            return;

        //更新的方式变更为实时刷新，任务状态变更为直接判断
        CEventManager.Instance.RegisterEvent(EEventType.ET_Mission_DayRoundChange, UpdateMissionLogic);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_Mission_DayRoundRewardChange, RefreshReward_Daily);
    }

    public void OnDisable_Guid(string str)
    {
        if (!IsEqualObjName(str))
            return;

        //更新的方式变更为实时刷新，任务状态变更为直接判断
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_Mission_DayRoundChange, UpdateMissionLogic);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_Mission_DayRoundRewardChange, RefreshReward_Daily);
    }

    //当前界面不显示时，不显示该活动奖励提示界面
    public void RefreshReward_Daily(int nRoundCofingId, int nReward)
    {
        // Reward changes that arrive while the panel is hidden are dropped, not queued.
        if (!rootObj.gameObject.activeSelf)
            return;

        base.RefreshReward(nRoundCofingId, nReward);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_Mission_SetComponentActive, OnEnable_Daily);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_Mission_SetComponentDisable, OnDisable_Guid);

        // Passing its own name passes the name check, so the round listeners are removed along
        // with the name listeners.
        OnDisable_Guid(rootObj.name);
    }

    public override void UpdateCurrentMissionLogic(EMissionTabState eMissionTabState, int nMissionId, bool bAccept)
    {
        if (!rootObj.gameObject.activeSelf)
            return;

        // Set before the base call so it runs with the daily values: key #{11433}, at most 8
        // completions and config 19.
        m_timesDict = "#{11433}"; //今日已完成次数
        m_nNumCount = 8;        //默认活动任务最大次数
        m_nRoundConfigId = 19;  //日常配置
        m_TipLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11431}");
        if (m_RewardGet)
            m_RewardGet.SetActive(false);        //领取按钮一直显示，不可点击

        base.UpdateCurrentMissionLogic(eMissionTabState, nMissionId, bAccept);

        // 19 must stay equal to m_nRoundConfigId above, or the shown mission and the round
        // settings disagree.
        m_CurrentMissionUnit = GameManager.gameManager.MissionManager.GetRoundMission(19);

        UpdateMissionInfos();
        UpdateRoundInfos();   //外部需要使用

    }
}

//帮派任务
public class MissionLogic_Guild : MissionLogic_Round
{
    public override void Awake()
    {
        base.Awake();

        // The same eight-slot index order as the daily panel; the two layouts must stay aligned.
        List<GameObject> objs = GetAttrList().m_lstGameObj;
        m_MissionInfos = CheckAndAddComp<MissionLogic_Infos>(objs[0]);
        m_TipLabel = objs[1].GetComponent<UILabel>();
        m_RewardGroup = objs[2];
        m_RewardGet = objs[3];
        m_NumLabel = objs[4].GetComponent<UILabel>();
        m_TimesLabel = objs[5].GetComponent<UILabel>();
        m_Effect = objs[6];
        m_EffectRoot = objs[7];

        UIEventListener.Get(m_RewardGroup.transform.Find("Active").gameObject).onClick = OnGetRewardClick;
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_Mission_SetComponentActive, OnEnable_Guild);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_Mission_SetComponentDisable, OnDisable_Guild);
        OnEnable_Guild(rootObj.name);
    }

    public void OnEnable_Guild(string str)
    {
        if (!IsEqualObjName(str))
            return;

        //更新的方式变更为实时刷新，任务状态变更为直接判断
        CEventManager.Instance.RegisterEvent(EEventType.ET_Mission_GuildRoundChange, UpdateMissionLogic);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_Mission_GuildRoundRewardChange, RefreshReward_Guild);
    }

    public void OnDisable_Guild(string str)
    {
        if (!IsEqualObjName(str))
            return;

        //更新的方式变更为实时刷新，任务状态变更为直接判断
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_Mission_GuildRoundChange, UpdateMissionLogic);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_Mission_GuildRoundRewardChange, RefreshReward_Guild);
    }

    public void RefreshReward_Guild(int nRoundCofingId, int nReward)
    {
        if (!rootObj.gameObject.activeSelf)
            return;

        base.RefreshReward(nRoundCofingId, nReward);
    }

    public override void Dispose()
    {
        // Removes the round listeners first, while the name check still matches, then the name
        // listeners.
        OnDisable_Guild(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_Mission_SetComponentActive, OnEnable_Guild);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_Mission_SetComponentDisable, OnDisable_Guild);

    }

    public override void UpdateCurrentMissionLogic(EMissionTabState eMissionTabState, int nMissionId, bool bAccept)
    {
        if (!rootObj.gameObject.activeSelf)
            return;

        // The guild values: key #{11434}, at most 6 completions and config 11.
        m_timesDict = "#{11434}"; //今日已完成次数
        m_nNumCount = 6;        //默认活动任务最大次数
        m_nRoundConfigId = 11;  //帮派配置
        m_TipLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11432}");
        if (m_RewardGet)
            m_RewardGet.SetActive(false);        //领取按钮一直显示，不可点击

        base.UpdateCurrentMissionLogic(eMissionTabState, nMissionId, bAccept);

        // 11 must match m_nRoundConfigId set above.
        m_CurrentMissionUnit = GameManager.gameManager.MissionManager.GetRoundMission(11);

        UpdateMissionInfos();
        UpdateRoundInfos();   //外部需要使用

    }

}
