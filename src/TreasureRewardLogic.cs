/*
 * Drives one row of a reward list built from a Tab_EternalTreasureReward entry. InitReward binds
 * the widgets, fills the grid with this week's reward items and then calls SetLingQu. SetLingQu
 * shows one of three states from two mission-data values: already claimed (a bit in
 * TreasureRecord), score below ScoreLimit, or claimable with a glow effect. Button 0 sends an
 * exchange request carrying vInfo.ID, so InitReward must have set vInfo before that button is
 * clicked.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TreasureRewardLogic : ComponentBase
{
    private UIGrid m_RewardGrid;

    private GameObject m_RewardObj;

    private GameObject m_LingQuBtn;

    private GameObject m_YiLingQu;

    private GameObject m_NoLingQu;

    private GameObject m_LingQuEff;

    private UIItemCtrl m_Reward;

    private UILabel m_Dic;

    public Tab_EternalTreasureReward vInfo;

    /// <summary>
    /// Returns true when bit Index of TreasureRecord is clear, which SetLingQu reads as not yet
    /// claimed. Example: TreasureRecord 5 (binary 101) gives true for Index 1 and false for Index 0
    /// and 2.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        return (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.TreasureRecord) & 1 << Index) == 0;
    }

    public override void Dispose()
    {
        AttributeList component = this.rootObj.GetComponent<AttributeList>();
        // Removes click handlers from buttons 0 to 2.
        for (int i = 0; i < 3; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(component.m_lstUIButton[i]);
        }
        this.m_RewardGrid = null;
        this.m_RewardObj = null;
        this.m_LingQuBtn = null;
        this.m_YiLingQu = null;
        this.m_NoLingQu = null;
        this.m_LingQuEff = null;
        this.m_Dic = null;
    }

    private void InitInspector()
    {
        AttributeList component = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = component.m_lstGameObj;
        this.m_Reward = base.CheckAndAddComp<UIItemCtrl>(lstGameObj[1], true, null);
        this.m_Reward.SetQualityEffect(lstGameObj[3]);
        this.m_Reward.SetItemTitle(lstGameObj[4]);
        this.m_Reward.rootObj.GetComponent<UIButton>().onClick.Clear();
        this.m_Reward.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.m_Reward.BtnOnClick)));
        this.m_RewardGrid = lstGameObj[0].GetComponent<UIGrid>();
        this.m_RewardObj = lstGameObj[1];
        this.m_LingQuBtn = lstGameObj[2];
        this.m_YiLingQu = lstGameObj[3];
        this.m_NoLingQu = lstGameObj[4];
        this.m_LingQuEff = lstGameObj[5];
        List<UILabel> lstLabel = component.m_lstLabel;
        this.m_Dic = lstLabel[0];
        component.m_lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickEchange)));
    }

    public void OnClickEchange()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeTreasure_Ask cG_ExchangeTreasure_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeTreasure_Ask();
        cG_ExchangeTreasure_Ask.ExchangeIndex = this.vInfo.ID;
        NetworkSystem.Instance.SendMessage(cG_ExchangeTreasure_Ask);
    }

    /// <summary>
    /// Returns true only in the claimable state. The record bit index is vInfo.ID / 1000, so ID
    /// 3005 uses bit 3. A set bit shows the claimed marker. Otherwise a score below ScoreLimit
    /// shows the not-reached marker, and failing both of those the claim button shows.
    /// </summary>
    public bool SetLingQu()
    {
        if (this.m_YiLingQu == null)
        {
            return false;
        }
        int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.TreasureScore);
        if (!this.GetTreasureRecord(this.vInfo.ID / 1000))
        {
            this.m_YiLingQu.SetActive(true);
            this.m_LingQuBtn.SetActive(false);
            this.m_NoLingQu.SetActive(false);
            NGUITools.DestroyChildren(this.m_LingQuEff.transform);
        }
        else if (missionDataById < this.vInfo.ScoreLimit)
        {
            this.m_LingQuBtn.SetActive(false);
            this.m_NoLingQu.SetActive(true);
            this.m_YiLingQu.SetActive(false);
            NGUITools.DestroyChildren(this.m_LingQuEff.transform);
        }
        else
        {
            this.m_LingQuBtn.SetActive(true);
            // The effect is created only when its holder is empty, so repeated calls don't stack
            // copies. The other two states destroy it.
            if (this.m_LingQuEff.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", this.m_LingQuEff, 0, "BG_FirstEffect", -1, null);
            }
            this.m_YiLingQu.SetActive(false);
            this.m_NoLingQu.SetActive(false);
            return true;
        }
        return false;
    }

    public void InitReward(Tab_EternalTreasureReward vReward)
    {
        this.InitInspector();
        // InitInspector has already run, so a null reward still leaves the widgets bound but
        // leaves vInfo unchanged.
        if (vReward == null)
        {
            return;
        }
        this.vInfo = vReward;
        this.m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + vReward.DicId.ToString() + "}", new object[0]);
        int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CurrentWeek);
        // The bonus set is picked by using CurrentWeek as an index into BonusIndexList; for
        // example, a week value of 2 picks BonusIndexList[2].
        Tab_BonusByStage dataById = DataInstance<Tab_BonusByStage>.Instance.GetDataById(vInfo.BonusIndexList[missionDataById]);
        if (dataById == null)
        {
            return;
        }
        for (int i = 0; i < dataById.ItemIDList.Count; i++)
        {
            // Entries whose id is 0 or less are skipped, and ItemNumList at the same index
            // supplies each item's count.
            if (dataById.ItemIDList[i] > 0)
            {
                GameObject gameObject = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardObj, true);
                UIItemCtrl uIItemCtrl = base.CheckAndAddComp<UIItemCtrl>(gameObject, true, null);
                List<GameObject> lstGameObj = base.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                // Slots 6 and 7 of this row's AttributeList serve as the quality effect and title
                // for every created item.
                uIItemCtrl.SetQualityEffect(lstGameObj[6]);
                uIItemCtrl.SetItemTitle(lstGameObj[7]);
                uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                uIItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(uIItemCtrl.BtnOnClick)));
                CItem cItem = new CItem();
                cItem.ItemShowGetPath = false;
                cItem.ItemId = dataById.ItemIDList[i];
                cItem.ItemCount = dataById.ItemNumList[i];
                uIItemCtrl.ChangeItem(cItem);
                uIItemCtrl.m_ShowGetPath = false;
            }
            this.m_RewardGrid.Reposition();
        }
        // The claim button and markers are set last, after the reward items are in place.
        this.SetLingQu();
    }
}
