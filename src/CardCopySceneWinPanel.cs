/*
 * Shows the card copy win screen. It displays a grade letter, counts up the experience value, and
 * lists card rewards that open a card tips panel when clicked. Awake caches controls and registers
 * for dialog open and close events. When this panel's own dialog is active, it also listens for
 * OnCardTipsShow, which CardReward fires with its card id. Init sets the grade, starts the exit
 * countdown at once, starts the count-up, and runs the reward coroutine. Dispose undoes the
 * registrations made in Awake.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Collections;
using Shark;
using ixlavo.hotfix;
using Games.LogicObj;
public class CardCopySceneWinPanel : CopyEndBasePanel
{
    //经验信息控件
    UILabel m_currentTimeConsumeLabel;
    //经验信息控件
    UILabel m_expLabel;
    //副本结算金额
    UILabel m_MoneyLable;
    //离开游戏界面
    UILabel ExitLabel;
    //副本评价等级
    UISprite m_CSevalue;
    //奖励界面
    UIScrollView m_RewardView;
    //奖励格子
    UIGrid m_RewardGrid;
    //奖励预设
    GameObject m_Reward;
    //卡牌技能预览界面
    GameObject m_cardTipsPanel;
    //经验飞动显示
    long m_jingHuaSum;
    /// <summary>
    /// Counter for the count-up. It runs from 0 up to m_jingHuaSum, one step per frame.
    /// </summary>
    int m_jingHuaCouter;
    //开始增长标准
    bool m_bIsOnShowJingHuaCount;

    

    /// <summary>
    /// Grade sprite names, indexed by the player's stored copy evaluation. Index 0 gives "S" and
    /// index 4 gives "D", so the evaluation must be between 0 and 4.
    /// </summary>
    string[] Evalue = new string[] { "S", "A", "B", "C", "D" };
    #region 初始化方法
    /// <summary>
    /// 字段初始化
    /// </summary>
    private void InitInspector()
    {
        // The indices are fixed: the prefab needs at least four game objects, one sprite and four
        // labels.
        AttributeList Lists = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjectLst = Lists.m_lstGameObj;
        m_RewardView = gameObjectLst[0].GetComponent<UIScrollView>();
        m_RewardGrid = gameObjectLst[1].GetComponent<UIGrid>();
        m_Reward = gameObjectLst[2];
        m_cardTipsPanel = gameObjectLst[3];

        List<UISprite> spriteLst = Lists.m_lstSprite;
        m_CSevalue = spriteLst[0];

        List<UILabel> labelList = Lists.m_lstLabel;
        m_currentTimeConsumeLabel = labelList[0];
        m_expLabel = labelList[1];
        m_MoneyLable = labelList[2];
        ExitLabel = labelList[3];

        List<UIButton> btnlist = Lists.m_lstUIButton;
    }
    Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }
    public override void Awake()
    {
        InitInspector();
        // Awake calls the enable handler directly with its own name, so the tips listener is
        // active from the start without waiting for an open event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIDlg_Active, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIDlg_Close, HandleOnDisable);
        // The tips panel component is added early, so ShowCardTipsPanel can rely on it later.
        CheckAndAddComp<CardTipsPanel>(m_cardTipsPanel);
    }
    public override void Dispose()
    {
        // This mirrors Awake: it drops the tips listener first, then the dialog event
        // registrations.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIDlg_Active, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIDlg_Close, HandleOnDisable);
    }
   
    private void HandleOnEnable(string str) 
    {
        // Dialog events carry a dialog name, and events for other dialogs are ignored.
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int>(EEventType.OnCardTipsShow, ShowCardTipsPanel);
    }
    private void HandleOnDisable(string str) 
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // Once this dialog closes, card clicks no longer open the tips panel.
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnCardTipsShow, ShowCardTipsPanel);
    }
   

    public void SetLeftEffect()
    {
    }

    void Update()
    {
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                // Each frame adds 3% of the total, or at least 1. For example, a total of 500
                // steps by 15. The count-up is written to the first label.
                m_jingHuaCouter += System.Math.Max(1, (int)(m_jingHuaSum * 0.03f));
                m_currentTimeConsumeLabel.text = m_jingHuaCouter.ToString();
            }
            else
            {
                // The final frame replaces any overshoot with the exact total.
                m_currentTimeConsumeLabel.text = (m_jingHuaSum).ToString();
                m_bIsOnShowJingHuaCount = false;
            }
        }       
    } 
    void StartShowJingHuaCount(long nSum)
    {
        m_jingHuaSum = nSum;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }
   
    public void ShowCardTipsPanel(int nCardId)
    {
        if (m_cardTipsPanel == null)
        {
            return;
        }

        // The tips panel is activated and animated before Init, so it receives the card id while
        // visible.
        m_cardTipsPanel.gameObject.SetActive(true);
        UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.PopUIFacadeAnimation, m_cardTipsPanel.gameObject);

        (CheckAndAddComp<CardTipsPanel>(m_cardTipsPanel)).Init(nCardId, -1);
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
            return;
        // The grade is taken from the player data pool, not from the message.
        m_CSevalue.spriteName = Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
        SetLeftEffect();
        m_parent = parent;
        // The countdown starts here, before the rewards appear, so it runs while the cards are
        // still being added.
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
        System.Text.StringBuilder s = new StringBuilder();

        StartShowJingHuaCount(vMsg.Exp);
        // This shows the full value until the next Update, which replaces it with the count-up
        // starting from the first step.
        m_currentTimeConsumeLabel.text = vMsg.Exp.ToString(); 

        if (vMsg == null)
            return;

        m_RewardView.ResetPosition();
        AddAndProcessCoroutine(InitBoxInfo(vMsg));
    }

    /// <summary>
    /// 添加宝箱奖励信息
    /// </summary>
    /// <param name="vMsg"></param>
    /// <returns></returns>
    IEnumerator InitBoxInfo(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg)
    {
        // The view is returned to its origin before the grid is cleared, so the scroll from an
        // earlier run is not kept.
        m_RewardView.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_RewardView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);

        NGUITools.DestroyChildren(m_RewardGrid.transform);
        for (int i = 0; i < vMsg.RewardItemId.Count; i++)
        {
            // This fires at the 11th item and then every fifth item after it. It scrolls the view
            // up 80 for each group past the first. For example, at i = 10 it moves 80, and at i =
            // 15 it moves 160, with the clip offset moving the opposite way.
            if (i % 5 == 0 && i >= 10)
            {
                m_RewardView.transform.localPosition = new Vector3(0f, (i / 5 - 1) * 80, 0f);
                m_RewardView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -(i / 5 - 1) * 80);
            }

            GameObject obj = NGUITools.AddChild(m_RewardGrid.gameObject, m_Reward);
            // Each clone gets a CardReward, which fills in the card's icon, border and count, and
            // fires the tips event when clicked.
            CardReward ctrl = CheckAndAddComp<CardReward>(obj);
            Games.Item.CItem temp = new Games.Item.CItem();
            ctrl.Init(vMsg.RewardItemId[i], vMsg.RewardItemCount[i]);

            GameObject bonEffectsShowPoint = obj.transform.Find("EffectPoint").gameObject;
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01"
                , bonEffectsShowPoint.gameObject, 0, "BG_UI_baoxiang_01", 5000);
            GameManager.gameManager.SoundManager.PlaySoundEffect(21043, 1);
            m_RewardGrid.Reposition();
            // Cards appear 0.2 s apart, so ten cards take about 2 s.
            yield return new WaitForSeconds(0.2f);
        }
    }
    #endregion

    #region 回调方法
    public override void UpdateReturnBtnCountDownTxt(int counter)
    { 
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
    
    public override void CountDownEnd()
    {
        // When the countdown ends, the panel leaves through the click handler.
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd nti = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // The team leader sends request 3 and any other player sends 0.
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

        // If there is no parent, nothing closes after the request.
        if (m_parent != null)
        {
            m_parent.ClosePanel();
            return;
        }
      
    }
    #endregion
}
