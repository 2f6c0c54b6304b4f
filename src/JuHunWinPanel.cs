/*
 * Shows a copy-scene end summary from a GC_CopySceneEnd message in timed stages. Awake binds all
 * widgets by fixed indices of the root's AttributeList. Init stores the message, fills the time,
 * starts an experience count-up and switches the background to LoseIcon on failure. When Update
 * finishes the count it starts InitBoxInfo once, which reveals reward items one by one, and only
 * that coroutine's end starts the parent's countdown. Exit, by click or countdown, sends
 * CG_OptOnCSEnd, stops movement and closes the parent.
 */
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Shark;
using System.Collections;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

public class JuHunWinPanel : CopyEndBasePanel
{
    UILabel m_currentTimeConsumeLabel;
    UILabel m_expLabel;
    UILabel ExitLabel;

    UIScrollView m_RewardView;
    UIGrid m_RewardGrid;
    GameObject m_Reward;

    GameObject m_TimeObj;
    GameObject m_ExpObj;

    UISprite m_BgIcon;

    UIItemCtrl m_RewardIcon;

    long m_jingHuaSum;
    bool m_bIsOnShowJingHuaCount;
    long m_jingHuaCouter;
    /// <summary>
    /// Message kept by Init so Update can hand it to InitBoxInfo once the count-up ends.
    /// </summary>
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd Msg;
    public override void Awake()
    {
        InitInspector();
    }
    /// <summary>
    /// Relies on a fixed index layout, also used in InitBoxInfo: objects 0 scroll view, 1 grid, 2
    /// reward template, 3 time block, 4 experience block, 5 quality effect, 6 item title; labels 0
    /// time, 1 experience, 2 exit. Reordering the list breaks both methods.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[2]);
        m_RewardIcon.SetQualityEffect(attrList.m_lstGameObj[5]);
        m_RewardIcon.SetItemTitle(attrList.m_lstGameObj[6]);
        // Clearing before adding leaves the button calling only this control's handler. Each clone
        // gets the same treatment.
        m_RewardIcon.rootTransform.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

        m_RewardView = attrList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_RewardGrid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_Reward = attrList.m_lstGameObj[2];

        m_TimeObj = attrList.m_lstGameObj[3];
        m_ExpObj = attrList.m_lstGameObj[4];

        m_BgIcon = attrList.m_lstSprite[0];
        m_currentTimeConsumeLabel = attrList.m_lstLabel[0];
        m_expLabel = attrList.m_lstLabel[1];
        ExitLabel = attrList.m_lstLabel[2];
    }
    Obj_MainPlayer vMainPlayer { get { return ObjManager.Instance.MainPlayer; } }

    public void SetLeftEffect()
    {
    }

    void Update()
    {
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                long step = (long)(m_jingHuaSum * 0.03f);
                if (step < 1) step = 1;
                m_jingHuaCouter += step;
                if (m_jingHuaCouter > m_jingHuaSum) m_jingHuaCouter = m_jingHuaSum;
                m_expLabel.text = Utils.GetExpString(m_jingHuaCouter);
            }
            else
            {
                m_expLabel.text = Utils.GetExpString(m_jingHuaCouter);
                m_bIsOnShowJingHuaCount = false;

                // The flag was just cleared, so the reveal coroutine starts once per count-up.
                if (Msg != null) AddAndProcessCoroutine(InitBoxInfo(Msg));
            }
        }
    }

    void StartShowJingHuaCount(long nSum)
    {
		// With no experience, the experience block is hidden and the time block moves to a fixed
		// spot. The count-up still runs and ends on the next Update, which starts the reward
		// reveal.
		if(nSum == 0)
		{
			m_ExpObj.SetActive(false);
			m_TimeObj.transform.localPosition = new Vector3(354, 28, 0);
		}
        m_jingHuaSum = nSum;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null) return;
        Msg = vMsg;
        SetLeftEffect();
        m_parent = parent;
        // The time label is written only when the message marks CurTimeCost as set.
        if (vMsg.CurTimeCostSpecified) { UIManager.SetLabel(m_currentTimeConsumeLabel, UITool.GetTimeStringBySec(vMsg.CurTimeCost)); }
        StartShowJingHuaCount(vMsg.Exp);
        m_RewardView.ResetPosition();
        if (!vMsg.IsSuccess) m_BgIcon.spriteName = "LoseIcon";
    }

    //开宝箱逻辑
    IEnumerator InitBoxInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg)
    {
        // Removes items from earlier reveals before rebuilding.
        NGUITools.DestroyChildren(m_RewardGrid.transform);

        // Items are shown best quality first. An id with no table row matches only the first pass,
        // so it appears once.
        for (int curQuaLiity = 5; curQuaLiity >= 1; --curQuaLiity)
        {
            for (int i = 0; i < vMsg.RewardItemId.Count; ++i)
            {
                Shark.Tab_CommonItem itab = DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vMsg.RewardItemId[i]);
				// An id whose row quality is outside 1 to 5 matches no pass and is not shown.
				if (itab == null ? curQuaLiity == 5 : itab.Quality == curQuaLiity)
				{
					// Once four or more items exist, the view moves left and its clip offset moves
					// right by 78 per item beyond four, counted before the add. With 6 existing
					// items, both shift by 156.
					if(m_RewardGrid.transform.childCount >= 4)
					{
						m_RewardView.transform.localPosition = new Vector3(-78 * (m_RewardGrid.transform.childCount-4), 0, 0);
						m_RewardView.GetComponent<UIPanel>().clipOffset = new Vector2(78 * (m_RewardGrid.transform.childCount-4), 0);;
					}
					// Clones the reward template at attribute index 2, so each item starts with
					// the template's setup.
					GameObject grid = NGUITools.AddChild(m_RewardGrid.gameObject, m_Reward);

					UIItemCtrl ItemCtrl = CheckAndAddComp<UIItemCtrl>(grid);
					// The shared quality-effect and title objects at indices 5 and 6 are handed to
					// every clone.
					List<GameObject> tempList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
					ItemCtrl.SetQualityEffect(tempList[5]);
					ItemCtrl.SetItemTitle(tempList[6]);
					ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
					ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ItemCtrl.BtnOnClick));
					CItem item = new CItem();
					item.ItemShowGetPath = false;
					item.ItemId = vMsg.RewardItemId[i];
					item.ItemCount = vMsg.RewardItemCount[i];
					// Bind flags are optional. When present they are read at the same index as the
					// ids, and so are the counts.
					if (vMsg.RewardItemBind.Count > 0) { item.BindFlag = vMsg.RewardItemBind[i]; }
					ItemCtrl.ChangeItem(item);
					ItemCtrl.m_ShowGetPath = false;

					// The template must contain an EffectPoint child, where each item gets a chest
					// effect, followed by a sound.
					GameObject EffectPoint = grid.transform.Find("EffectPoint").gameObject;
					EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", EffectPoint.gameObject, 0, "BG_UI_baoxiang_01", 5000);
					GameManager.gameManager.SoundManager.PlaySoundEffect(21043);
					m_RewardGrid.Reposition();
					// Pauses 0.1 s per item, so ten items take about a second before the countdown
					// starts.
					yield return new WaitForSeconds(0.1f);
				}
			}
        }
        // The countdown starts only here, after every item has been revealed.
        if (m_parent != null) m_parent.StartCountDown();
    }
    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    /// <summary>
    /// The team leader sends request 3 and others send 0. CountDownEnd also ends up here.
    /// </summary>
    public override void MaskOnClck()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd opt = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        if (vMainPlayer.IsTeamLeader())
        {
            opt.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(opt);
        }
        else
        {
            opt.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(opt);
        }

        vMainPlayer.CancelAllMoveOpt();
        if (m_parent != null) m_parent.ClosePanel();
    }
}
