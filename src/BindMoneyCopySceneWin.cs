/*
 * Shows the bound-money copy result: the time taken, the experience gained, and the reward items.
 * The background sprite switches to a lose image when the run failed. Awake caches controls by
 * index from the prefab's AttributeList. Init fills the labels and starts InitBoxInfo, and that
 * coroutine starts the parent's exit countdown once the last reward is placed. The countdown
 * ending, or a mask click, sends the end-of-copy request and closes the parent. Init depends on
 * Awake having run first, because it reads the cached fields directly.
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
/// 绑银副本结算界面
/// </summary>
public class BindMoneyCopySceneWin : CopyEndBasePanel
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
    /// <summary>
    /// 战斗失败修改背景贴图维LoseIcon
    /// </summary>
    UISprite m_BgIcon;
    //经验显示飞动用long
    long m_jingHuaSum;
    //开始增长标准
    bool m_bIsOnShowJingHuaCount;
    //经验影响计数值
    long m_jingHuaCouter;
    /// <summary>
    /// Holds the message accepted by Init, so the count-up in Update can start the reward coroutine
    /// again. It is null until Init succeeds.
    /// </summary>
    GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd Msg;


    public override void Awake()
    {
        // Everything Init and the callbacks touch is cached here, so Awake has to come first.
        InitInspector();
    }

    /// <summary>
    /// 字段初始化
    /// </summary>
    private void InitInspector()
    {
        // The lookups are by fixed index, so the prefab needs at least five game objects, one
        // sprite and three labels. Index 2 is the reward template, kept both as m_RewardIcon and
        // as the clone source m_Reward. Indices 3 and 4 are reused for every clone.
        AttributeList Lists = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjectLst = Lists.m_lstGameObj;
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(gameObjectLst[2]);
        m_RewardIcon.SetQualityEffect(gameObjectLst[3]);
        m_RewardIcon.SetItemTitle(gameObjectLst[4]);
        // Clearing before adding ensures the template's button calls only this control's
        // BtnOnClick.
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

 
        
        m_RewardView = gameObjectLst[0].GetComponent<UIScrollView>();

        m_RewardGrid = gameObjectLst[1].GetComponent<UIGrid>();
        m_Reward = gameObjectLst[2];

        List<UISprite> spriteLst = Lists.m_lstSprite;
        // The first sprite is the background; Init changes its name on a failed run.
        m_BgIcon = spriteLst[0];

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
        // This stays idle until StartShowJingHuaCount sets the flag. It then adds one step per
        // frame until the counter reaches the total.
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                // Step is 3% of the total, at least 1, so totals below 34 still finish.
                m_jingHuaCouter += System.Math.Max(1L, (long)(m_jingHuaSum * 0.03f));
                m_expLabel.text = m_jingHuaCouter.GetExpString();
            }
            else
            {
                // The last step can pass the total, so the exact value is written here. For
                // example, a total of 100 steps by 3 and ends at 102.
                m_expLabel.text = m_jingHuaSum.GetExpString();
                m_bIsOnShowJingHuaCount = false;
                // Finishing the count-up also starts the reward coroutine, which Init starts too.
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
        // If the message is not an end-of-copy message, the method leaves the panel blank and
        // starts no countdown.
        if (vMsg == null)
            return;
        Msg = vMsg;
        SetLeftEffect();
        m_parent = parent;


        System.Text.StringBuilder s = new StringBuilder();
        // The time label changes only when the optional cost is present in the message.
        if (vMsg.CurTimeCostSpecified)
            UIManager.SetLabel(m_currentTimeConsumeLabel, UITool.GetTimeStringBySec(vMsg.CurTimeCost));

        m_expLabel.text = vMsg.Exp.GetExpString();

        if (vMsg == null)
            return;

        m_RewardView.ResetPosition();
        // Only a failed run swaps the sprite. A successful run keeps the prefab's background, and
        // this method never restores it.
        if(!vMsg.IsSuccess)
        {
            m_BgIcon.spriteName = "LoseIcon";
        }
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
        // The passes count quality down from 5 to 1, so higher-quality rewards come first. Within
        // one quality, rewards keep their message order. Item ids and counts are indexed together,
        // so the count list must be at least as long as the id list.
        for (int k = 5; k >= 1; k--)
        {
            for (int i = 0; i < vMsg.RewardItemId.Count; i++)
            {
                Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(vMsg.RewardItemId[i]);
                if (item == null || item.Quality == k)
                {
                    // When four or more items are already in the grid, the view slides 78 to the
                    // left for each extra item, and the clip offset moves the same amount the
                    // other way. For example, before the seventh item (6 children), x is -156 and
                    // the offset is 156.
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

                    // Each clone must have an EffectPoint child, or Find returns null and this
                    // throws.
                    GameObject bonEffectsShowPoint = obj.transform.Find("EffectPoint").gameObject;
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01"
                        , bonEffectsShowPoint.gameObject, 0, "BG_UI_baoxiang_01", 5000);
                    GameManager.gameManager.SoundManager.PlaySoundEffect(21043, 1);
                    m_RewardGrid.Reposition();
                    // The 0.1 s pause between items staggers the effect and sound. For example,
                    // eight rewards take about 0.8 s before the countdown starts.
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        // The countdown starts only after every reward has been added.
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }

    #region 回调方法

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        // The parent calls this with the remaining seconds, and they are formatted through the
        // dictionary string.
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void CountDownEnd()
    {
        // Timer expiry reuses the click handler, so both paths send the same request.
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd nti = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        
        // The request value depends only on leadership: 3 for the team leader, 0 for everyone
        // else.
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
        // With no parent, the request is still sent and movement is cancelled, but nothing closes.
        if (m_parent != null)
        {
            m_parent.ClosePanel();
            return;
        }

    }

    #endregion
}
