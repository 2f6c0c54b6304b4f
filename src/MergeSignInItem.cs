/*
 * Shows one sign-in reward row: its description, one icon per item of its bonus, and a state
 * picked from the player's sign-in count and record bits. MergeSignIn creates each row from a
 * template and calls InitReward with the award entry and its 1-based index. That index drives both
 * the displayed state and the SelectIndex sent when the row's button is pressed. SetLingQu
 * recomputes the state and is called again by the parent panel on record updates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;
using Games.Mission;
using Shark;
using ixlavo.hotfix;

public class MergeSignInItem : ComponentBase
{
    UIGrid m_RewardGrid;
    GameObject m_RewardObj;
    private UIItemCtrl m_RewardIcon;
    private UILabel m_Dic;
    public Tab_XianYuShengHuiAward vInfo;
    GameObject m_LingQuBtn;
    GameObject m_YiLingQu;
    GameObject m_NoLingQu;
    GameObject m_LingQuEff;
    /// <summary>
    /// Stays -1 until InitReward assigns the row's index, and -1 is also what OnClickEchange sends
    /// before then.
    /// </summary>
    private int Index = -1;
    /// <summary>
    /// Uses fixed AttributeList slots: GameObject 1 is both the stand-alone icon and the template
    /// for bonus icons, 6 and 7 are their quality-effect and title objects, and 2–5 are the three
    /// state objects and the effect holder.
    /// </summary>
    private void InitInspector()
    {
        AttributeList rAttr = rootTransform.GetComponent<AttributeList>();
        List<GameObject> rList = rAttr.m_lstGameObj;
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(rList[1]);
        m_RewardIcon.SetQualityEffect(rList[6]);
        m_RewardIcon.SetItemTitle(rList[7]);
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));
        m_RewardGrid = rList[0].GetComponent<UIGrid>();
        m_RewardObj = rList[1];
        m_LingQuBtn = rList[2];
        m_YiLingQu = rList[3];
        m_NoLingQu = rList[4];
        m_LingQuEff = rList[5];
        List<UISprite> rUISprite = rAttr.m_lstSprite;
        List<UILabel> lUILabel = rAttr.m_lstLabel;
        m_Dic = lUILabel[0];
        List<UIButton> ub = rAttr.m_lstUIButton;
        ub[0].onClick.Add(new EventDelegate(OnClickEchange));
    }
    /// <summary>
    /// Removes handlers only from the first button, the one InitInspector binds to OnClickEchange.
    /// </summary>
    public override void Dispose()
    {
        AttributeList rAttr = rootObj.GetComponent<AttributeList>();
        for (var i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(rAttr.m_lstUIButton[i]);
        }

        m_RewardGrid = null;
        m_RewardObj = null;
        m_LingQuBtn = null;
        m_YiLingQu = null;
        m_NoLingQu = null;
        m_LingQuEff = null;
        m_Dic = null;

    }
    /// <summary>
    /// True when bit Index of EMDI_MergedSignRecordFlag is clear; a flag of 4 makes Index 2 return
    /// false. Shift counts are masked to five bits.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        int RecordFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MergedSignRecordFlag);
        if ((RecordFlag & (1 << Index)) == 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Sends the request for activity 13 with this row's Index as SelectIndex.
    /// </summary>
    public void OnClickEchange()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask reqMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        reqMsg.TimeLimitActivityId = 13;
        reqMsg.SelectIndex = Index;
        NetworkSystem.Instance.SendMessage(reqMsg);
    }

    /// <summary>
    /// With a sign-in count of 3, index 4 shows m_NoLingQu; index 2 with its record bit set shows
    /// m_YiLingQu; index 2 with the bit clear shows m_LingQuBtn. The effect holder is emptied in
    /// the first two states, so the effect is only seen together with m_LingQuBtn.
    /// </summary>
    public void SetLingQu()
    {
        int RecordTimes = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MergedSignTimes);

        if (Index > RecordTimes)
        {
            m_LingQuBtn.SetActive(false);
            m_NoLingQu.SetActive(true);
            m_YiLingQu.SetActive(false);

            NGUITools.DestroyChildren(m_LingQuEff.transform);
        }
        else if (GetTreasureRecord(Index) == false)
        {
            m_YiLingQu.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_NoLingQu.SetActive(false);

            NGUITools.DestroyChildren(m_LingQuEff.transform);
        }
        else
        {
            m_LingQuBtn.SetActive(true);
            // Created only into an empty holder, so repeated refreshes add no extra copies.
            if (m_LingQuEff.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_LingQuEff, 0, "BG_FirstEffect");
            }

            m_YiLingQu.SetActive(false);
            m_NoLingQu.SetActive(false);
        }
    }
    /// <summary>
    /// Binds the prefab references before anything else, so with a null entry the row stays bound
    /// but empty and Index stays -1.
    /// </summary>
    public void InitReward(Tab_XianYuShengHuiAward vReward, int AwardIndex)
    {
        InitInspector();

        if (vReward == null)
            return;
        vInfo = vReward;

        Index = AwardIndex;

        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + vReward.DicId + "}");
        int RewardId = vReward.AwardIdex;
        Tab_BonusByStage award = DataInstance<Tab_BonusByStage>.Instance.GetDataById(RewardId);
        if (award == null)
            return;
        // Zero or negative item ids give no icon; each count comes from ItemNumList at the same
        // position.
        for (int j = 0; j < award.ItemIDList.Count; j++)
        {
            if (award.ItemIDList[j] > 0)
            {
                GameObject rObj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                UIItemCtrl rIc = CheckAndAddComp<UIItemCtrl>(rObj);
                List<GameObject> rList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                rIc.SetQualityEffect(rList[6]);
                rIc.SetItemTitle(rList[7]);
                rIc.rootObj.GetComponent<UIButton>().onClick.Clear();
                rIc.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(rIc.BtnOnClick));

                CItem tempItem = new CItem();
                tempItem.ItemShowGetPath = false;
                tempItem.ItemId = award.ItemIDList[j];
                tempItem.BindFlag = true;
                tempItem.ItemCount = award.ItemNumList[j];
                rIc.ChangeItem(tempItem);
                rIc.m_ShowGetPath = false;
            }
            m_RewardGrid.Reposition();

        }

        // Sets the initial state once the icons are in place; later refreshes come from
        // MergeSignIn.UpdateShopInfo.
        SetLingQu();
    }

    /// <summary>
    /// Copies every award row out of the table into a new list in enumeration order.
    /// </summary>
    private List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        List<Tab_XianYuShengHuiAward> rInfo = new List<Tab_XianYuShengHuiAward>();
        var lst = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData();
        foreach (KeyValuePair<int, Tab_XianYuShengHuiAward> item in lst)
        {
            Tab_XianYuShengHuiAward entry = item.Value;
            rInfo.Add(entry);
        }
        return rInfo;
    }
}
