/*
 * Drives two countdown overlays, each run by a named repeating timer that ticks once a second. A
 * move countdown starts on the MoveCd event, and a second countdown starts on OutLimitCd with a
 * seconds value; starting either one hides the other's panel. Event registration follows the root
 * object's enable state through name-filtered EnableGameObject and DisableGameObject events, and
 * Dispose unregisters everything. Update fills a progress bar from the second countdown's
 * remaining server time and moves its panel off-screen whenever m_Copyscene is inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.LogicObj;
using Shark;

public class ShiLianBoxTips : ComponentBase
{
    /// <summary>
    /// Starting value of movecd: UpdateCdTime shows 11 down to 0, one per tick, and hides the panel
    /// on the thirteenth tick.
    /// </summary>
    const int DELAY_TIME = 11;
    UILabel MoveCountDonw;
    UILabel moveInfo;
    UILabel NoMoveInfo;
    UILabel NoMoveCountDonw;

    GameObject CountDownPanel;
    GameObject MovePanel;

    UIProgressBar UIProgressBar;

    GameObject m_Copyscene;
    GameObject m_LeftEffect;

    GameObject m_BgEff;
    GameObject m_JinDuEff;
    TweenAlpha m_DaoShu;

    public int nomovecd = -1; //没有移动倒计时
    public int movecd = 0; //移动类型倒计时
    /// <summary>
    /// Holds a server-time deadline in milliseconds; 0 means no countdown has started, which keeps
    /// Update from touching the progress bar.
    /// </summary>
    public long LastCountDontTime = 0; //每次开始计数的计时


    public void InitInspector()
    {
        // Resets the counters so the component starts with no active countdown.
        nomovecd = -1;
        movecd = 0;
        LastCountDontTime = 0;

        // The list indexes below are a fixed contract with the prefab's AttributeList entries.
        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();

        List<GameObject> objectList = attributeList.m_lstGameObj;

        CountDownPanel = objectList[0];
        MovePanel = objectList[1];
        UIProgressBar = objectList[2].GetComponent<UIProgressBar>();

        m_Copyscene = objectList[3];
        m_LeftEffect = objectList[4];

        m_BgEff = objectList[5];
        m_JinDuEff = objectList[6];
        m_DaoShu = objectList[7].GetComponent<TweenAlpha>();

        List<UILabel> labelList = attributeList.m_lstLabel;

        MoveCountDonw = labelList[0];
        moveInfo = labelList[1];
        NoMoveInfo = labelList[2];
        NoMoveCountDonw = labelList[3];

    }


    private void HandleOnEnable(string str)
    {
        // Only reacts when the event names this component's root object, so several instances can
        // share the global events.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.OutLimitCd, StartNoCountDown);
        CEventManager.Instance.RegisterEvent(EEventType.MoveCd, StartCountDown);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OutLimitCd, StartNoCountDown);
        CEventManager.Instance.UnRegisterEvent(EEventType.MoveCd, StartCountDown);
    }

    public override void Update()
    {
        PlayerData pdp = GameManager.gameManager.PlayerDataPool;

        float nLeftTime = pdp.SLBossAllTime;
        // For example, SLBossAllTime 60 with 15000 ms left gives 15000 / 60000 = 0.25. After the
        // deadline passes, the bar keeps its last value.
        if (LastCountDontTime != 0 && nLeftTime > 0)
        {
            float EXP = LastCountDontTime - ServerTimeHelper.CurServerTime;
            if (EXP > 0)
            {
                float OldExp = EXP / (nLeftTime * 1000);
                UpdateExp(OldExp);
            }
        }

        // Moving the panel off-screen, instead of deactivating it, leaves its active state to the
        // countdown code.
        if (!m_Copyscene.activeSelf)
        {
            CountDownPanel.transform.localPosition = new Vector3(-2000, 0, 0);
        }
        else
        {
            CountDownPanel.transform.localPosition = new Vector3(-356, -20, 0);
        }
    }

    public void UpdateExp(float OldExp)
    {
        UIProgressBar.value = OldExp;
    }

    public override void Awake()
    {
        InitInspector();
        // Registers the countdown events now, then follows later enable and disable notifications
        // for the same object name.
        HandleOnEnable(this.rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.EnableGameObject, HandleOnEnable);

        CEventManager.Instance.RegisterEvent<string>(EEventType.DisableGameObject, HandleOnDisable);

        // Clears any timers left under either name before a countdown can start.
        RemoveTimer("UpdateCdTime");
        RemoveTimer("UpdateNoCdtime");
    }

    public void StartCountDown()
    {
        if (m_LeftEffect == null)//界面还没加载出来
        {
            return;
        }



        // Resets the count to DELAY_TIME, so a repeated MoveCd event restarts the displayed
        // countdown.
        movecd = DELAY_TIME;

        MovePanel.SetActive(true);


        int CopysceneId = GameManager.gameManager.PlayerDataPool.CopySceneId;

        Tab_CopySceneLimit oneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(CopysceneId);
        if (oneData != null)
        {
            // Uses the first two guide ids of the current copy scene's Tab_CopySceneLimit row; the
            // texts stay unchanged when the row is missing.
            moveInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + oneData.GuideDictIDList[0] + "}");
            NoMoveInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + oneData.GuideDictIDList[1] + "}");
        }

        OnplayPosition1();
        CountDownPanel.SetActive(false);
        CreateAndAddTimer(0.0f, 1.0f, -1, false, "UpdateCdTime", UpdateCdTime);
    }

    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EnableGameObject, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DisableGameObject, HandleOnDisable);
    }

    public void StartNoCountDown(int value)
    {
        if (m_LeftEffect == null)//界面还没加载出来
        {
            return;
        }

        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_fubenpingjia_01", m_LeftEffect, 0, "BG_UI_fubenpingjia_01");//特效



        PlayerData pdp = GameManager.gameManager.PlayerDataPool;
        float nLeftTime = pdp.SLBossAllTime;

        // Effects under the progress and background anchors are created only while those anchors
        // have no children, so repeated events do not stack them; the left effect is created on
        // every call.
        if (m_JinDuEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiangdaojishi_01", m_JinDuEff, 0, "BG_UI_lingqu_01");//特效
        }

        if (m_BgEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiangdaojishi_02", m_BgEff, 0, "BG_UI_lingqu_01");//特效
        }

        // The alarm tween stays off until UpdateNoCdtime brings the count to 5.
        m_DaoShu.enabled = false;

        nomovecd = value;
        NoMoveCountDonw.text = nomovecd.ToString() + "秒";
        MovePanel.SetActive(false);
        // The *1000 puts SLBossAllTime on the millisecond scale of server time: with 60 the
        // deadline is now + 60000, which matches the divisor Update uses.
        LastCountDontTime = ServerTimeHelper.CurServerTime + (int)nLeftTime * 1000;
        CountDownPanel.SetActive(true);
        CreateAndAddTimer(0.0f, 1.0f, -1, false, "UpdateNoCdtime", UpdateNoCdtime);

    }

    /// <summary>
    /// Shows movecd and then decrements it; a negative value stops this timer and hides the move
    /// panel.
    /// </summary>
    private void UpdateCdTime(object o)
    {
        if (movecd >= 0)
        {
            MoveCountDonw.text = movecd.ToString();
            movecd--;
            return;
        }
        else
        {
            RemoveTimer("UpdateCdTime");
            MovePanel.SetActive(false);
        }
    }

    public void OnplayPosition1()
    {
        // Restarts every tween under the move panel from its beginning, so it replays on each move
        // countdown.
        foreach (UITweener t in MovePanel.transform.GetComponentsInChildren<UITweener>())
        {
            t.ResetToBeginning();
            t.PlayForward();
        }
    }

    private void UpdateNoCdtime(object o)
    {

        if (nomovecd >= 0)
        {
            //播放一个闹钟动画
            NoMoveCountDonw.text = nomovecd.ToString();

            --nomovecd;

            // The check follows the decrement, so the tween starts on the tick that shows 6; the
            // tick after 0 turns it off and hides the panel.
            if (nomovecd == 5)
            {
                m_DaoShu.enabled = true;
                m_DaoShu.PlayForward();
            }
        }
        else
        {
            RemoveTimer("UpdateNoCdtime");
            m_DaoShu.enabled = false;
            CountDownPanel.SetActive(false);

        }
    }
}
