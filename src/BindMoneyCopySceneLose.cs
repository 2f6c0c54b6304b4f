/*
 * Shows the end-of-copy result screen: the time spent, the experience gained, and the reward
 * items, which appear one at a time with the highest quality first. Awake caches the controls from
 * the prefab's AttributeList. Init then fills the labels and starts the InitBoxInfo coroutine, and
 * the parent's exit countdown starts only when that coroutine finishes. When the countdown ends,
 * or the mask is clicked, the panel sends the end-of-copy request and asks the parent to close.
 * Awake must run before Init, because Init and the coroutine use the cached fields without null
 * checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Shark;
using System.Text;
using System.Xml.Serialization;
using Games.GlobeDefine;
using Games.LogicObj;
using ixlavo.hotfix;

/// <summary>
/// 副本结算界面
/// </summary>
public class BindMoneyCopySceneLose : CopyEndBasePanel
{
    //耗时信息控件
    UILabel m_currentTimeConsumeLabel;
    //经验信息控件
    UILabel m_expLabel;
    //离开游戏界面
    UILabel ExitLabel;
    //奖励界面
    UIScrollView m_RewardView;
    //奖励格子
    UIGrid m_RewardGrid;
    //奖励预设
    GameObject m_Reward;
    //crad论没用修改为神器icon
    UIItemCtrl m_RewardIcon;
    //经验显示飞动用long
    long m_jingHuaSum;
    //开始增长标准
    bool m_bIsOnShowJingHuaCount;
    //经验影响计数值
    long m_jingHuaCouter;
    /// <summary>
    /// The end-of-copy message saved by Init, so that Update can start the reward coroutine again
    /// after the count-up. It stays null until Init accepts a message.
    /// </summary>
    GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd Msg;


    public override void Awake()
    {
        // The cached controls are read later by Init, InitBoxInfo and the callbacks, so this has
        // to run first.
        InitInspector();
    }

    /// <summary>
    /// 字段初始化
    /// </summary>
    private void InitInspector()
    {                       
        // Each list is read by a fixed index, so the prefab's AttributeList must hold at least
        // five game objects and three labels, or these lines throw. The reward template at index 2
        // is both m_RewardIcon and m_Reward. Indices 3 and 4 are passed again to every reward
        // cloned from it.
        AttributeList Lists = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjectLst = Lists.m_lstGameObj;                       
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(gameObjectLst[2]);
        m_RewardIcon.SetQualityEffect(gameObjectLst[3]);
        m_RewardIcon.SetItemTitle(gameObjectLst[4]);
        // Clearing first leaves the button with exactly one click handler, bound to this control.
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));
     
        m_RewardView = gameObjectLst[0].GetComponent<UIScrollView>();
        
        m_RewardGrid = gameObjectLst[1].GetComponent<UIGrid>();
        m_Reward = gameObjectLst[2];       
      
        List<UISprite> spriteLst = Lists.m_lstSprite;
    
        List<UILabel> labelList = Lists.m_lstLabel;       
        m_currentTimeConsumeLabel = labelList[0];
        m_expLabel = labelList[1];
        ExitLabel = labelList[2];

        List<UIButton> btnlist = Lists.m_lstUIButton;
    }
    private Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }
    

    public void SetLeftEffect()
    {
    }
    void Update()
    {
        // Nothing happens until StartShowJingHuaCount raises the flag, and the flag drops once the
        // count reaches the total.
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                // Step is 3% of the total, at least 1, so about 34 frames to finish.
                m_jingHuaCouter += System.Math.Max(1L, (long)(m_jingHuaSum * 0.03f));
                m_expLabel.text = m_jingHuaCouter.GetExpString();
            }
            else
            {
                // The counter can overshoot the total, so this frame writes the exact total. For
                // example, a total of 1000 steps by 30 and reaches 1020.
                m_expLabel.text = m_jingHuaSum.GetExpString();
                m_bIsOnShowJingHuaCount = false;
                // When the count-up finishes, it starts the reward coroutine as well as Init, as
                // long as a message was stored.
                if (Msg != null)
                    AddAndProcessCoroutine(InitBoxInfo(Msg));
            }
        }
    }
    void StartShowJingHuaCount(long nSum)
    {
        m_jingHuaSum = nSum;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        // If the message is any other type, the panel stays unfilled and no countdown is ever
        // started.
        if (vMsg == null)
            return;
        Msg = vMsg;
        SetLeftEffect();
        m_parent = parent;


        System.Text.StringBuilder s = new StringBuilder();
        // The time label is set only when the message carries the optional cost field; otherwise
        // it keeps its prefab text.
        if (vMsg.CurTimeCostSpecified)
            UIManager.SetLabel(m_currentTimeConsumeLabel, UITool.GetTimeStringBySec(vMsg.CurTimeCost));

        m_expLabel.text = vMsg.Exp.GetExpString();

        if (vMsg == null)
            return;

        // The scroll view is reset before the coroutine re-lays out the grid, so it starts from
        // its home position.
        m_RewardView.ResetPosition();
        AddAndProcessCoroutine(InitBoxInfo(Msg));
    }

    /// <summary>
    /// 添加宝箱奖励信息
    /// </summary>
    /// <param name="vMsg"></param>
    /// <returns></returns>
    IEnumerator InitBoxInfo(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg)
    {
        NGUITools.DestroyChildren(m_RewardGrid.transform);
        // The outer loop counts quality down from 5 to 1, and each pass scans every reward. This
        // fills the grid highest quality first, and keeps message order within each quality. Id i
        // and count i are read as a pair, so RewardItemCount must be at least as long as
        // RewardItemId.
        for (int k = 5; k >= 1; k--)
        {
            for (int i = 0; i < vMsg.RewardItemId.Count; i++)
            {
                Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(vMsg.RewardItemId[i]);
                if (item == null || item.Quality == k)
                {
                    // From the fifth item on, the view shifts by 78 for each child past four. For
                    // example, adding the sixth item (5 children) sets x to -78 and clipOffset to
                    // 78. Moving the panel and its clip offset in opposite directions keeps the
                    // visible window in place while the content slides left.
                    if (m_RewardGrid.transform.childCount >= 4)
                    {
                        m_RewardView.transform.localPosition = new Vector3(-78 * (m_RewardGrid.transform.childCount - 4), 0f, 0f);
                        m_RewardView.GetComponent<UIPanel>().clipOffset = new Vector2(78 * (m_RewardGrid.transform.childCount - 4), 0f);
                    }
                    GameObject obj = NGUITools.AddChild(m_RewardGrid.gameObject, m_Reward);

                    UIItemCtrl ctrl = CheckAndAddComp<UIItemCtrl>(obj);
                    List<GameObject> gameObjectLst = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                    ctrl.SetQualityEffect(gameObjectLst[3]);
                    ctrl.SetItemTitle(gameObjectLst[4]);
                    ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                    ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ctrl.BtnOnClick));
                    Games.Item.CItem temp = new Games.Item.CItem();
                    temp.ItemShowGetPath = false;
                    temp.ItemId = vMsg.RewardItemId[i];
                    temp.ItemCount = vMsg.RewardItemCount[i];

                    ctrl.ChangeItem(temp);
                    ctrl.m_ShowGetPath = false;

                    // The reward template must have a child named EffectPoint; otherwise Find
                    // returns null and this line throws.
                    GameObject bonEffectsShowPoint = obj.transform.Find("EffectPoint").gameObject;
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01"
                        , bonEffectsShowPoint.gameObject, 0, "BG_UI_baoxiang_01", 5000);
                    GameManager.gameManager.SoundManager.PlaySoundEffect(21043, 1);
                    m_RewardGrid.Reposition();
                    // Each reward appears 0.1 s after the one before, so six rewards take about
                    // 0.6 s.
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        // The exit countdown waits for the last reward, so the timer does not run while rewards
        // are still appearing.
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }

    #region 回调方法

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        // The remaining seconds are formatted into the dictionary string and shown on the exit
        // label each time the parent ticks.
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void CountDownEnd()
    {
        // When the timer runs out, it takes the same path as clicking the mask.
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd nti = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // The two branches differ only in the request value: a team leader sends 3 and everyone
        // else sends 0.
        if (vMainPlayer.IsTeamLeader())
        {
            nti.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(nti);

        }
        else
        {
            nti.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(nti);
        }
        //回城
        vMainPlayer.CancelAllMoveOpt(false, false);
        // Without a parent, the request is still sent and movement is cancelled, but the panel
        // stays open.
        if (m_parent != null)
        {
            m_parent.ClosePanel();
            return;
        }
        
    }

    #endregion
}
