/*
 * Shows the win result for this scene in stages. Init stores the end message, sets the grade
 * sprite and time text, and starts an experience counter. Update raises the counter each frame
 * and, when it is done, starts InitBoxInfo with the stored message. That coroutine adds reward
 * items one at a time, highest quality first, and only then starts the parent's countdown, whose
 * ticks write the exit label. A countdown end or mask click sends the end-of-scene request and
 * closes the parent.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 摩诺多兽胜利结算界面
/// </summary>
public class ModuodoushouWinPanel : CopyEndBasePanel
{
    private UILabel m_currentTimeConsumeLabel;
    private UILabel m_expLabel;
    private UILabel m_MoneyLable;
    private UILabel ExitLabel;
    private UISprite m_CSevalue;

    private UIScrollView m_RewardView;
    private UIGrid m_RewardGrid;
    private GameObject m_Reward;

    private long m_jingHuaSum;
    private bool m_bIsOnShowJingHuaCount;
    /// <summary>
    /// Init indexes this by the stored scene evaluation, so that value must be 0 to 4: 0 gives S
    /// and 4 gives D.
    /// </summary>
    private string[] Evalue = new string[5] { "S", "A", "B", "C", "D" };

    private long m_jingHuaCouter;

    private UIItemCtrl m_RewardIcon;

    /// <summary>
    /// Kept from Init so Update can pass it to InitBoxInfo when the counter finishes. It stays null
    /// until Init accepts a message.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd Msg;
    Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    /// <summary>
    /// Object slot 2 is both the reward icon control and the template cloned for each reward in
    /// InitBoxInfo. Slots 3 and 4 supply its quality effect and title objects.
    /// </summary>
    private void InitInspector()
    {
        AttributeList mono = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> gos = mono.m_lstGameObj;
        m_RewardIcon = this.CheckAndAddComp<UIItemCtrl>(gos[2]);
        m_RewardIcon.SetQualityEffect(gos[3]);
        m_RewardIcon.SetItemTitle(gos[4]);
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

        m_RewardView = gos[0].GetComponent<UIScrollView>();
        m_RewardGrid = gos[1].GetComponent<UIGrid>();
        m_Reward = gos[2];
        List<UISprite> sprites = mono.m_lstSprite;
        m_CSevalue = sprites[0];

        List<UILabel> labels = mono.m_lstLabel;
        m_currentTimeConsumeLabel = labels[0];
        m_expLabel = labels[1];
        m_MoneyLable = labels[2];
        ExitLabel = labels[3];

        List<UIButton> mCtrlBtnList = mono.m_lstUIButton;
    }
    public override void Awake()
    {
        InitInspector();
    }

    public void SetLeftEffect()
    {


    }

    public override void Update()
    {
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                // Steps of 3% per frame, and at least 1 per frame.
                m_jingHuaCouter += System.Math.Max(1L, (long)(m_jingHuaSum * 0.03f));
                m_expLabel.text = Utils.GetExpString(m_jingHuaCouter);
            }
            else
            {
                // This shows the real total, not the counter, which can overshoot by up to one step.
                m_expLabel.text = Utils.GetExpString(m_jingHuaSum);
                m_bIsOnShowJingHuaCount = false;
                if (Msg != null)
                {
                    AddAndProcessCoroutine(InitBoxInfo(Msg));
                }
            }
        }
    }

    /// <summary>
    /// 显示获得的元灵精华
    /// </summary>
    /// <param name="nSum"></param>
    private void StartShowJingHuaCount(long nSum)
    {
        m_jingHuaSum = nSum;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd Msg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (Msg == null)
        {
            return;
        }

        this.Msg = Msg;
        m_CSevalue.spriteName = Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
        SetLeftEffect();
        m_parent = parent;
        StringBuilder build = new StringBuilder();
        if (Msg.CurTimeCostSpecified)
        {
            // Times of a minute or more show minutes and seconds. For example, 125 gives 2 and 5,
            // each followed by its unit string.
            if (Msg.CurTimeCost >= 60)
            {
                m_currentTimeConsumeLabel.text =
                    (Msg.CurTimeCost / 60).ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") +
                    (Msg.CurTimeCost % 60).ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
            }
            else
            {
                m_currentTimeConsumeLabel.text = (Msg.CurTimeCost).ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
            }
        }
        // Only the experience is counted here. Reward slots wait until the count ends.
        StartShowJingHuaCount(Msg.Exp);
        if (Msg == null)
        {
            return;
        }
        m_RewardView.ResetPosition();
    }

    /// <summary>
    /// Each pass over the rewards keeps only items whose table quality equals the pass value, from
    /// 5 down to 1. Found items with a quality outside that range are never shown.
    /// </summary>
    private IEnumerator InitBoxInfo(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg)
    {
        NGUITools.DestroyChildren(m_RewardGrid.transform);

        for (int quality = 5; quality >= 1; quality--)//为了保持排序 高品质物品先显示
        {
            for (int i = 0; i < vMsg.RewardItemId.Count; i++)
            {
                Tab_CommonItem itemdata = DataInstance<Tab_CommonItem>.Instance.GetDataById(vMsg.RewardItemId[i]);

                if (itemdata != null && itemdata.Quality != quality)
                {
                    continue;
                }

                // From the fifth slot on, the view moves left 78 units per slot beyond four, and
                // the clip offset moves right by the same amount. The shift uses the count before
                // the new slot is added: with 6 slots present it is 156.
                if (m_RewardGrid.transform.childCount >= 4)
                {
                    m_RewardView.transform.localPosition = new Vector3(-78 * (m_RewardGrid.transform.childCount - 4), 0, 0);
                    m_RewardView.GetComponent<UIPanel>().clipOffset = new Vector2(78 * (m_RewardGrid.transform.childCount - 4), 0);
                }

                GameObject go = NGUITools.AddChild(m_RewardGrid.gameObject, m_Reward, true);
                UIItemCtrl reward = this.CheckAndAddComp<UIItemCtrl>(go);

                // Every clone reuses the same quality effect and title objects that InitInspector
                // gave the reward icon.
                AttributeList mono = this.rootTransform.GetComponent<AttributeList>();
                List<GameObject> gos = mono.m_lstGameObj;

                reward.SetQualityEffect(gos[3]);
                reward.SetItemTitle(gos[4]);
                reward.rootObj.GetComponent<UIButton>().onClick.Clear();
                reward.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(reward.BtnOnClick));

                CItem item = new CItem();
                item.ItemShowGetPath = false;
                item.ItemId = vMsg.RewardItemId[i];
                // RewardItemCount is read at the same index as RewardItemId, so the lists need
                // matching lengths.
                item.ItemCount = vMsg.RewardItemCount[i];
                reward.ChangeItem(item);
                reward.m_ShowGetPath = false;

                GameObject point = go.transform.Find("EffectPoint").gameObject;
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", point.gameObject, 0, "BG_UI_baoxiang_01", 5000, null);
                GameManager.gameManager.SoundManager.PlaySoundEffect(21043, 1);

                m_RewardGrid.Reposition();
                // The 0.1 second wait per slot spaces out the effect and sound. With 6 rewards,
                // the countdown starts after about 0.6 seconds.
                yield return new WaitForSeconds(0.1f);
            }
        }

        // The countdown, and with it the automatic close, begins only after every reward slot has
        // been added.
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    /// <summary>
    /// 倒计时结束
    /// </summary>
    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        if (vMainPlayer.IsTeamLeader())
        {
            vMsg.OptRequest = 3;
            Shark.NetworkSystem.Instance.SendMessage(vMsg);
        }
        else
        {
            vMsg.OptRequest = 0;
            Shark.NetworkSystem.Instance.SendMessage(vMsg);
        }


        vMainPlayer.CancelAllMoveOpt(false, false);

        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }
}
