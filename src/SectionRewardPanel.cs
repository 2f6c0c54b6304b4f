/*
 * Shows the reward panel for the mission section whose reward is still unclaimed, then plays a
 * staged reveal before the player can claim it. Awake reads the section id from player data, fills
 * the title labels and one grid child per reward from the reward table, and hooks the scale
 * tween's finish callback. Completion of that tween starts a chain: a completion effect, a 0.1
 * second delay, then each reward item fades in one after another, and finally the claim button
 * appears with its own effect. Clicking the button closes the panel and either shows a tip or
 * sends the claim request.
 */
using Games.Item;
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SectionRewardPanel : ComponentBase
{
    public UILabel m_sectionNameLabel;
    public UILabel m_titleNameLabel;
    public UIGrid m_grid;
    public TweenScale m_panelScale;
    public GameObject m_complete_0;
    public GameObject m_complete_1;
    public GameObject m_midTitleContainer;
    public GameObject m_getBtn;
    public GameObject m_prfbNormalEffect;
    public GameObject m_prfbFadeInEffect;
    private string EFFECT_NAME_COMPLETE;
    private string EFFECT_NAME_REDRAW;
    private List<SectionRewardItem> m_lstRewardItem;
    private int m_showIndex;

    /// <summary>
    /// Read once in Awake and used again in GetBtnOnClick, so a later change in player data does
    /// not change which section is checked.
    /// </summary>
    private int m_nMissionSectionIdOfUnGetReward;//奖励

    void InitVariables()
    {
        EFFECT_NAME_COMPLETE = "BG_ui_zhangjiedacheng_01";
        EFFECT_NAME_REDRAW = "BG_UI_lingqu_pop_01";
    }

    public override void Awake()
    {
        InitVariables();
        SetAttributes();


        m_midTitleContainer.SetActive(false);
        m_getBtn.SetActive(false);

        // The id also selects the reward table row; with no row, Awake returns before building
        // items or hooking the tween, so no reveal runs.
        m_nMissionSectionIdOfUnGetReward = GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionIdOfUnGetReward;
        Tab_MissionSectionReward tabEntry = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(m_nMissionSectionIdOfUnGetReward);
        if (tabEntry == null)
        {
            return;
        }
        m_titleNameLabel.text = tabEntry.SectionOrder;
        m_sectionNameLabel.text = tabEntry.Name;
        m_lstRewardItem = new List<SectionRewardItem>();
        // Expects each reward list in the row to have at least as many entries as the grid has
        // children, since index i runs over every child.
        int count = m_grid.transform.childCount;
        StringBuilder sBuilder = new StringBuilder();
        GameObject go;
        CItem citem;
        SectionRewardItem sectionDlg;

        for (int i = 0; i < count; i++)
        {
            go = m_grid.transform.GetChild(i).gameObject;
            sectionDlg = CheckAndAddComp<SectionRewardItem>(go);
            // Items start hidden; StartShow activates them one at a time.
            go.SetActive(false);

            citem = new CItem();
            citem.ItemId = tabEntry.RewardItemIDList[i];
            citem.ItemCount = tabEntry.RewardItemNumList[i];
            sectionDlg.m_itemCtrl.ChangeItem(citem);

            // Every item except the last gets its count rewritten in the big-value format; with 4
            // children, indices 0 to 2 are rewritten and index 3 keeps the text set by ChangeItem.
            if (i < count - 1)
            {
                sectionDlg.m_itemCtrl.m_ItemCount.text = ixlavo.hotfix.Utils.GetBigValueString(citem.ItemCount);
            }
            sectionDlg.m_itemCtrl.SetShowGetWay(false);
            m_lstRewardItem.Add(sectionDlg);
            if (tabEntry.ShowEffectList[i])
            {
                go = NGUITools.AddChild(sectionDlg.m_normalEffectPoint, m_prfbNormalEffect);
                go.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            }
        }
        
        // The reveal index starts at 0 so StartShow begins with the first grid item.
        m_showIndex = 0;
        m_panelScale.SetOnFinished(OnPanelScaleOver);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();

        // Slot order in the attribute list is fixed: 0 to 9 fill the fields below, and slot 10 is
        // the object whose button click runs GetBtnOnClick.
        m_sectionNameLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_titleNameLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_grid = attrList.m_lstGameObj[2].GetComponent<UIGrid>();
        m_panelScale = attrList.m_lstGameObj[3].GetComponent<TweenScale>();
        m_complete_0 = attrList.m_lstGameObj[4];
        m_complete_1 = attrList.m_lstGameObj[5];
        m_midTitleContainer = attrList.m_lstGameObj[6];
        m_getBtn = attrList.m_lstGameObj[7];
        m_prfbNormalEffect = attrList.m_lstGameObj[8];
        m_prfbFadeInEffect = attrList.m_lstGameObj[9];

        GameObject go;
        go = attrList.m_lstGameObj[10];
        go.GetComponent<UIButton>().onClick.Add(new EventDelegate(GetBtnOnClick));
    }

    #region 动画
    void OnPanelScaleOver()
    {
        m_complete_0.SetActive(true);
        StringBuilder sBuilder = new StringBuilder();
        sBuilder.Append("UIEffect/").Append(EFFECT_NAME_COMPLETE);
        // The effect name is also given as the fourth argument, the same name HandleOnDisable
        // later passes to RemoveByGroupName.
        EffectManager.Instance.CreateEffect(sBuilder.ToString(), m_complete_0, 0, EFFECT_NAME_COMPLETE, -1, null);
        sBuilder = null;
        AddAndProcessCoroutine(Delay());
    }

    void OnShowComplete0Complte()
    {
        AddAndProcessCoroutine(Delay());
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.1f);
        OnWordShowOver();
    }

    void OnWordShowOver()
    {
        m_midTitleContainer.SetActive(true);
        StartShow();
    }

    void StartShow()
    {
       
        TweenAlpha tweenAlpha;
        StringBuilder sBuilder = new StringBuilder();
        // Called again from each item's fade-in finish through OnShowOneItemComplete, so items
        // appear strictly in list order; once the index reaches the list count the claim button is
        // shown instead.
        if (m_showIndex < m_lstRewardItem.Count)
        {
            SectionRewardItem s = m_lstRewardItem[m_showIndex];
            tweenAlpha = s.rootObj.GetComponent<TweenAlpha>();
            s.rootObj.SetActive(true);
            tweenAlpha.enabled = true;
            // The finish callback is set before replaying the tween so the next item starts only
            // after this one has fully faded in.
            tweenAlpha.SetOnFinished(OnShowOneItemComplete);
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
            GameObject go = NGUITools.AddChild(s.m_fadeInEffectPoint, m_prfbFadeInEffect);
            go.transform.localScale = new Vector3(1.25f, 1.25f, 1);
        }
        else
        {
            m_getBtn.SetActive(true);
            sBuilder.Remove(0, sBuilder.Length);
            sBuilder.Append("UIEffect/");
            sBuilder.Append(EFFECT_NAME_REDRAW);
            EffectManager.Instance.CreateEffect(sBuilder.ToString(), m_getBtn.gameObject, 0, EFFECT_NAME_REDRAW, -1, null);
        }
        sBuilder = null;
    }

    void OnShowOneItemComplete()
    {
        m_showIndex++;
        StartShow();
    }
    #endregion

    public void GetBtnOnClick()
    {
        // The panel closes first, so it closes whether or not a request is sent.
        UIManager.CloseUI(UIInfo.SectionRewardPanel);
        // Reward claims are kept as bits indexed from zero, so section 3 is checked at bit 2; a
        // set bit means already claimed and shows tip 11420 instead of asking again.
        if (BitOperator.GetBitFlag
                (
                GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionReward,
                m_nMissionSectionIdOfUnGetReward-1)
                )
        {
            //该奖励已被领取
            MessageTipManager.ShowTips(11420);
            return;
        }

        //请求领取奖励

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReceiveMissionSectionReward_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReceiveMissionSectionReward_Ask();
        NetworkSystem.Instance.SendMessage(ask);
    }

    private void HandleOnDisable(string str)
    {
        // The disable event is broadcast with an object name; only this panel's own root name
        // clears its effects.
        if (IsEqualObjName(str) == false)
            return;
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_COMPLETE);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_REDRAW);
    }

    public override void Dispose()
    {
        // Passes its own root name so the name check in HandleOnDisable succeeds before the
        // handler is unregistered.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }
}
