/*
 * Shows a victory screen for a copy scene. Init reads a copy-scene-end message, shows the time
 * taken and starts the parent's countdown. It then hands experience and money totals to a counter
 * that Update raises frame by frame. Closing, by countdown end or mask click, sends an end-of-copy
 * option whose value depends on team leadership, cancels the main player's movement and closes the
 * parent.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

public class ShangJingWinPanel : CopyEndBasePanel
{
    #region 属性

    UILabel m_currentTimeConsumeLabel;

    UILabel m_expLabel;
    UILabel m_MoneyLable;
    UILabel ExitLabel;

    //江湖历练相关
    private long m_jingHuaSum;
    private bool m_bIsOnShowJingHuaCount;
    private long m_jingHuaCouter;

    //玩家获得的金钱数
    private long m_MoneySum;
    private long m_MoneySumCouter;

    #endregion

    #region Unity内置事件函数

    private Games.LogicObj.Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    public override void Awake()
    {
        InitInspector();
    }

    #region 公共方法

    void InitInspector()
    {
        // Reads the AttributeList straight from rootTransform. Label slots 0 to 3 are time cost,
        // experience, money and exit text.
        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();

        List<GameObject> listGameObj = attributeList.m_lstGameObj;
        List<UISprite> listUISprite = attributeList.m_lstSprite;
        List<UILabel> listUILabel = attributeList.m_lstLabel;
        List<UIButton> listUIButtons = attributeList.m_lstUIButton;

        m_currentTimeConsumeLabel = listUILabel[0];
        m_expLabel = listUILabel[1];
        m_MoneyLable = listUILabel[2];
        ExitLabel = listUILabel[3];
    }

    public void SetLeftEffect()
    {
    }

    /// <summary>
    /// 经验数字动态刷新
    /// </summary>
    public override void Update()
    {
        if (m_bIsOnShowJingHuaCount)
        {
            // Each frame adds 3% of the total, at least 1. So 1000 experience climbs by 30 per
            // frame and passes the total on frame 34, while a total of 10 gives 0.3, which
            // truncates to 0 and falls back to steps of 1.
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                m_jingHuaCouter += Math.Max(1L, (long)(m_jingHuaSum * 0.03f));
                m_expLabel.text = ixlavo.hotfix.Utils.GetExpString(m_jingHuaCouter);
            }

            if (m_MoneySumCouter < m_MoneySum)
            {
                m_MoneySumCouter += Math.Max(1L, (long)(m_MoneySum * 0.03f));
                m_MoneyLable.text = m_MoneySumCouter.ToString();
            }

            // Counters can overshoot, so once both reach their totals the labels are snapped to
            // the exact values and counting stops. Totals of zero or less snap on the first frame.
            if (m_jingHuaCouter>= m_jingHuaSum && m_MoneySumCouter >= m_MoneySum)
            {
                m_expLabel.text = ixlavo.hotfix.Utils.GetExpString(m_jingHuaSum);
                m_MoneyLable.text = m_MoneySum.ToString();
                m_bIsOnShowJingHuaCount = false;
            }
        }
    }

    void StartShowJingHuaCount(long nSum, long money)
    {
        m_jingHuaSum = nSum;
        // Both counters restart from zero, so a second call replays the count.
        m_jingHuaCouter = 0;
        m_MoneySumCouter = 0;
        m_MoneySum = money;
        m_bIsOnShowJingHuaCount = true;
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        #region //更新内容
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd message = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        // Any other message type returns before the countdown starts.
        if (message == null)
            return;

        SetLeftEffect();
        m_parent = parent;
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }

        // The time cost is shown only when the message marks it as set; otherwise the label keeps
        // its previous text.
        if (message.CurTimeCostSpecified)
            m_currentTimeConsumeLabel.SetLabel(UITool.GetTimeStringBySec((int)message.CurTimeCost)); //用时
        // The money total comes from CopySceneParam.
        StartShowJingHuaCount(message.Exp, message.CopySceneParam);//经验和经验计数
        #endregion
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        ExitLabel.SetLabel(StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd optmeg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // A team leader sends OptRequest 3 and others send 0, before movement is cancelled and the
        // panel closes.
        if (vMainPlayer.IsTeamLeader())
        {
            optmeg.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(optmeg);
        }
        else
        {
            optmeg.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(optmeg);
        }
        vMainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }

    #endregion

    #endregion
}
