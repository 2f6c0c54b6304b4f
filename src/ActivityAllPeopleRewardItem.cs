/*
 * Builds one reward row of an all-people activity from a Tab_XianYuQmlh entry. InitReward binds
 * the widgets from the root AttributeList and finds the matching Tab_XianYuShengHuiAward row for
 * the server's award index and world level. It then fills the grid with that stage's
 * Tab_BonusByStage items and calls SetLingQu to set the claim state. The claim state combines a
 * per-row bit in the EMDI_Gain_Treasure_3 mission value with the EMDI_History_Money total. The
 * claim button sends a time-limited activity request that carries the row's ID.
 */
using Shark;
using System.Collections.Generic;
using UnityEngine;

public class ActivityAllPeopleRewardItem : ComponentBase
{
    private UILabel m_Dic;
    private UIGrid m_RewardGrid;
    /// <summary>
    /// Template for reward cells. It is the same object as m_RewardIcon, and each grid entry is a
    /// clone of it made with NGUITools.AddChild.
    /// </summary>
    private GameObject m_RewardObj;
    private GameObject m_LingQuBtn;
    private GameObject m_YiLingQu;
    private GameObject m_NoLingQu;
    private GameObject m_LingQuEff;
    private UIItemCtrl m_RewardIcon;
    /// <summary>
    /// Row config set by InitReward. Its ID is both the bit index for the claim record and the
    /// index sent on claim.
    /// </summary>
    public Tab_XianYuQmlh vInfo;

    private void InitInspector()
    {
        var att = rootTransform.GetComponent<AttributeList>();
        var lstObj = att.m_lstGameObj;
        // Slots 6 and 7 of the list are the quality effect and title objects, shared by the
        // template and every clone.
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(lstObj[1]);
        m_RewardIcon.SetQualityEffect(lstObj[6]);
        m_RewardIcon.SetItemTitle(lstObj[7]);
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            m_RewardIcon.BtnOnClick();
        }));
        m_RewardGrid = lstObj[0].GetComponent<UIGrid>();
        m_RewardObj = lstObj[1];
        m_LingQuBtn = lstObj[2];
        m_YiLingQu = lstObj[3];
        m_NoLingQu = lstObj[4];
        m_LingQuEff = lstObj[5];
        var lstLabel = att.m_lstLabel;
        m_Dic = lstLabel[0];
        var lstButton = att.m_lstUIButton;
        lstButton[0].onClick.Add(new EventDelegate(OnClickEchange));
    }

    /// <summary>
    /// Returns true when bit Index of the EMDI_Gain_Treasure_3 value is clear, which SetLingQu
    /// reads as not yet claimed. Example: value 5 (binary 101) gives false for Index 0 and 2 and
    /// true for Index 1.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        int temp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Gain_Treasure_3);
        if ((temp & (0x01 << Index)) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void OnClickEchange()
    {
        // Activity id 3 matches the XianYuId 3 rows chosen in InitReward, and SelectIndex tells
        // the server which row is claimed.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask packet = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        packet.TimeLimitActivityId = 3;
        packet.SelectIndex = vInfo.ID;
        NetworkSystem.Instance.SendMessage(packet);
    }
    /// <summary>
    /// Picks one of three states: claimed (record bit set), not reached (history money below
    /// ScoreLimit), or claimable. Returns true only in the claimable state.
    /// </summary>
    public bool SetLingQu()
    {
        int allGold = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_History_Money);
        if (!GetTreasureRecord(vInfo.ID))
        {
            m_YiLingQu.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_NoLingQu.SetActive(false);
            // Removes any claim effect left over from an earlier claimable state.
            NGUITools.DestroyChildren(m_LingQuEff.transform);


        }
        else if (allGold < vInfo.ScoreLimit)
        {
            m_LingQuBtn.SetActive(false);
            m_NoLingQu.SetActive(true);
            m_YiLingQu.SetActive(false);
            NGUITools.DestroyChildren(m_LingQuEff.transform);


        }
        else
        {
            m_LingQuBtn.SetActive(true);
            // The effect is created only when the holder has no children, so repeated refreshes do
            // not stack effects.
            if(m_LingQuEff.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_LingQuEff, 0, "BG_FirstEffect");
            }
            
            m_YiLingQu.SetActive(false);
            m_NoLingQu.SetActive(false);

            return true;

        }
        return false;
    }
    public void InitReward(Tab_XianYuQmlh vReward)
    {
        // Widgets are bound before the null check, so a null entry still leaves the row wired but
        // empty.
        InitInspector();
        if (vReward == null) return;

        vInfo = vReward;


        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + vReward.DicId + "}");

        var index1 = vInfo.ScoreLimit;
        var lst = GetAwardList();
        var svrCfg = GameManager.gameManager.ServerCfg;
        var index2 = svrCfg.ActivityAllPeopleAwardIndex;
        var nWorldLevel = svrCfg.ActivityAllPeopleWorldLvl;
        Tab_XianYuShengHuiAward temp = null;
        // The scan stops at the first matching row whose LevelLimit is above the world level and
        // keeps the last match before it. With rows in ascending LevelLimit order, this gives the
        // highest stage reached. Example: limits 0, 60 and 90 at world level 70 keep the 60 row.
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].Parm == index1 && lst[i].ParmSec == index2 && lst[i].XianYuId == 3)
            {
                if(nWorldLevel < lst[i].LevelLimit)
                {
                    break;
                }
                else 
                    temp = lst[i];
            }
        }
        if (temp == null)
        {
            return;
        }
        int awardId = temp.AwardIdex;
        Tab_BonusByStage bounsInfo = DataInstance<Tab_BonusByStage>.Instance.GetDataById(awardId);
        if (bounsInfo == null)
        {
            return;
        }
        for (int i = 0; i < bounsInfo.ItemIDList.Count; i++)
        {
            // Ids of zero or below are empty slots and add no cell.
            if (bounsInfo.ItemIDList[i] <= 0)
            {
                m_RewardGrid.Reposition();
                continue;
            }
            var itemGo = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
            var itemCtrl = CheckAndAddComp<UIItemCtrl>(itemGo);
            var att = rootTransform.GetComponent<AttributeList>();
            var lstObj = att.m_lstGameObj;
            itemCtrl.SetQualityEffect(lstObj[6]);
            itemCtrl.SetItemTitle(lstObj[7]);
            itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
            itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                itemCtrl.BtnOnClick();
            }));
            Games.Item.CItem itemTemp = new Games.Item.CItem();
            itemTemp.ItemShowGetPath = false;
            itemTemp.ItemId = bounsInfo.ItemIDList[i];
            // Reward items here are always shown as bound.
            itemTemp.BindFlag = true;
            itemTemp.ItemCount = bounsInfo.ItemNumList[i];
            itemCtrl.ChangeItem(itemTemp);
            itemCtrl.m_ShowGetPath = false;
            m_RewardGrid.Reposition();
        }

        // Runs last so the claim state is set after the row's data is in place.
        SetLingQu();
    }
    /// <summary>
    /// Copies every Tab_XianYuShengHuiAward entry into a list in the table's enumeration order,
    /// which the stop rule in InitReward depends on.
    /// </summary>
    private List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        var lst = new List<Tab_XianYuShengHuiAward>();
        foreach (KeyValuePair<int, Tab_XianYuShengHuiAward> data in DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData())
        {
            var temp = data.Value;
            lst.Add(temp);
        }
        return lst;
    }
}
