/*
 * Shows the brawl dungeon's scoreboard and a countdown. On open it fills the labels from
 * BrawlCSData and subscribes to the countdown event. Each event stores a leave time and shows the
 * countdown, which Update recomputes every frame until it runs out. The labels are filled only
 * when the panel opens, filtered by root name.
 */
using Shark;
using System;
using UnityEngine;

//乱斗副本场景UI
public class BrawlCopySceneStageUILogic : ComponentBase
{
    public UILabel m_Title;
    public UILabel BrawlCSTarget;
    public UILabel BrawlCSPlayerKill;
    public UILabel BrawlCSMonsterKill;
    public UILabel BrawlCSStage;
    public UILabel BrawlCSScore;
    public UILabel BrawlCSExp;
    //倒计时
    public GameObject m_CountDown;
    public UILabel m_CountDownNumLabel;
    /// <summary>
    /// Leave time in DateTime ticks, as supplied by the countdown event.
    /// </summary>
    long m_LeaveTime;
    //初始化数据
    public override void Awake()
    {
        InitAttrbutes();
        // Runs the open handler at once in case the panel is already open when Awake runs.
        OnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Spot_UIOpen, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Spot_UIHide, OnDisable);
    }
    //初始化属性
    void InitAttrbutes()
    {
        // Index order in the AttributeList: the countdown object first, then the title, target,
        // player kill, monster kill, stage, score, experience and countdown labels.
        AttributeList refParam = GetAttrList();
        this.m_CountDown = refParam.m_lstGameObj[0];
        System.Collections.Generic.List<UILabel> list = refParam.m_lstLabel;
        this.m_Title = list[0];
        this.BrawlCSTarget = list[1];
        this.BrawlCSPlayerKill = list[2];
        this.BrawlCSMonsterKill = list[3];
        this.BrawlCSStage = list[4];
        this.BrawlCSScore = list[5];
        this.BrawlCSExp = list[6];
        this.m_CountDownNumLabel = list[7];
    }
    //事件
    void OnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        // The countdown subscription lives only while the panel is open. OnDisable removes it, and
        // Dispose calls OnDisable so it is not left behind.
        CEventManager.Instance.RegisterEvent<long>(EEventType.Spot_ShowBrawlCountDownLeaveTime,ShowBrawlCountDown);
        UpdateCopySceneStage();
    }
    public override void Dispose()
    {
        OnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Spot_UIOpen, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Spot_UIHide, OnDisable);
    }
    //取消事件
    void OnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.Spot_ShowBrawlCountDownLeaveTime, ShowBrawlCountDown);
    }
    //更新倒计时
    public override void Update()
    {
        // 倒计时
        if (m_CountDown.activeSelf)
        {
            // Multiplying the server time by 10000 turns milliseconds into ticks, so both times
            // are compared as ticks. The cast truncates toward zero, so the label can show 0 and
            // only hides once the time is a full second past.
            int seconds = (int)(new DateTime(m_LeaveTime) - new DateTime(ServerTimeHelper.CurServerTime * 10000)).TotalSeconds;
            if (seconds < 0)
            {
                this.m_CountDown.SetActive(false);
                return;
            }
            m_CountDownNumLabel.text = seconds.ToString();
        }
    }
    //刷新文本
    void UpdateCopySceneStage()
    {
        Tab_CopySceneLimit copySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById((int)CopySceneType.BrawlCopyScene);//乱斗
        if (null != copySceneLimit)
        {
            this.m_Title.text = copySceneLimit.Name;
        }
        var brawlCSData = GameManager.gameManager.PlayerDataPool.BrawlCSData;
        this.BrawlCSTarget.text = StrDictionary.GetClientDictionaryString("#{1669203}");
        this.BrawlCSPlayerKill.text = StrDictionary.GetClientDictionaryString("#{1669204}") + brawlCSData.PlayerKillScore + StrDictionary.GetClientDictionaryString("#{1669205}");
        this.BrawlCSMonsterKill.text = StrDictionary.GetClientDictionaryString("#{1669206}") + brawlCSData.MonsterKillScore + StrDictionary.GetClientDictionaryString("#{1669205}");
        // The stage, score and experience lines wrap a caption and a value in two NGUI colour
        // tags.
        this.BrawlCSStage.text = "[E3D589]" + StrDictionary.GetClientDictionaryString("#{1669207}") + ":[-][00C200]" + brawlCSData.CurStage + "/" + brawlCSData.TotalStage + "[-]";
        this.BrawlCSScore.text = "[E3D589]" + StrDictionary.GetClientDictionaryString("#{1669208}") + ":[-][00C200]" + brawlCSData.CurScore + "/" + brawlCSData.TotalScore + "[-]";
        this.BrawlCSExp.text = "[E3D589]" + StrDictionary.GetClientDictionaryString("#{1669209}") + ":[-][00C200]" + ixlavo.hotfix.Utils.GetExpString(brawlCSData.Exp) + "[-]";
    }
    //显示倒计时
    public void ShowBrawlCountDown(long leaveTime)
    {
        this.m_CountDown.SetActive(true);
        m_LeaveTime = leaveTime;
    }
}
