/*
 * Builds one tier of a daily recharge panel from a Tab_DailyRecharge entry. InitItem sets the
 * claim state from today's charge total and the tier's bit in EMDI_Gain_Treasure_4, and writes the
 * progress text. InitAward then shows the first item of the matching bonus stage, found by
 * GetBonusStage with XianYu id 10, award index 2, the daily recharge world level and the tier's
 * ScoreLimit. The claim handler sends the tier ID to the server.
 */
using Shark;
using System.Collections.Generic;
using UnityEngine;

public class DailyRechargeItem : ComponentBase
{
    private UILabel m_Info;
    private GameObject m_LingQuBtn;
    private GameObject m_YiLingQu;
    private GameObject m_NoLingQu;

    private UIItemCtrl m_Award;
    /// <summary>
    /// Tier config, kept between calls so that InitItem(-1) can refresh the same tier.
    /// </summary>
    private Tab_DailyRecharge vInfo;
    private void InitInspector()
    {
        var att = rootTransform.GetComponent<AttributeList>();
        var lstObj = att.m_lstGameObj;
        m_Award = CheckAndAddComp<UIItemCtrl>(lstObj[3]);
        m_Award.SetQualityEffect(lstObj[4]);
        m_Award.SetItemTitle(lstObj[5]);
        m_Award.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_Award.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>
        {
            m_Award.BtnOnClick();
        }));
        m_LingQuBtn = lstObj[0];
        m_YiLingQu = lstObj[1];
        m_NoLingQu = lstObj[2];
        var lstLabel = att.m_lstLabel;
        m_Info = lstLabel[0];

    }


    /// <summary>
    /// Order matters: InitAward reads vInfo, which InitItem loads.
    /// </summary>
    public void FirstInit(int nId)
    {
        InitItem(nId);
        InitAward();
    }
    public void InitItem(int nId)
    {
        // -1 means refresh only: the widgets and vInfo from an earlier call are reused and nothing
        // is rebound.
        if (nId != -1)
        {
            InitInspector();
            vInfo = DataInstance<Tab_DailyRecharge>.Instance.GetDataById(nId);
        }
        
        if (vInfo == null)
        {
            return;
        }
        
        // Today's full charge count is compared with this tier's limit.
        int SumTreasure = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_TODAY_CHARGE);
        if (SumTreasure < vInfo.ScoreLimit)
        {
            m_NoLingQu.SetActive(true);
            m_YiLingQu.SetActive(false);
            m_LingQuBtn.SetActive(false);
        }
        else
        {
            // A set bit in EMDI_Gain_Treasure_4 at the tier ID means the tier is already claimed.
            if (!GetTreasureRecord(vInfo.ID, (int)EMissionDataId.EMDI_Gain_Treasure_4))
            {
                m_NoLingQu.SetActive(false);
                m_YiLingQu.SetActive(true);
                m_LingQuBtn.SetActive(false);
            }
            else
            {
                m_NoLingQu.SetActive(false);
                m_YiLingQu.SetActive(false);
                m_LingQuBtn.SetActive(true);
            }
        }
        // The text is built as dictionary text, the limit, dictionary text, then progress as
        // (today/limit) and a closing dictionary text. Example: today 30 and limit 100 give
        // "(30/100)".
        m_Info.text = StrDictionary.GetClientDictionaryString("#{1671034}") + vInfo.ScoreLimit.ToString()
                    +StrDictionary.GetClientDictionaryString("#{1671002}")+"("+SumTreasure.ToString()+"/"+vInfo.ScoreLimit.ToString()+")"+StrDictionary.GetClientDictionaryString("#{1671035}");



        
        
    }
    public void InitAward()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        var nWorldLevel = svrCfg.DailyRechargeWorldLvl;

        // Parm is matched to the tier's ScoreLimit, so each tier gets its own stage.
        var temp = GetBonusStage(10, 2, nWorldLevel, vInfo.ScoreLimit);

        if (temp == null)
        {
            return;
        }
        var bounsInfo = DataInstance<Tab_BonusByStage>.Instance.GetDataById(temp.AwardIdex);

        if (bounsInfo == null)
        {
            return;
        }
        // Only the first item of the stage is shown; a negative first id leaves the award icon
        // unchanged.
        if (bounsInfo.ItemIDList[0] < 0)
        {
            return;
        }
        Games.Item.CItem item = new Games.Item.CItem();
        item.ItemId = bounsInfo.ItemIDList[0];
        item.ItemCount = bounsInfo.ItemNumList[0];
        var _nLvl = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        item.BindFlag = true;

        m_Award.ChangeItem(item);
        m_Award.m_ShowGetPath = false;
    }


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

    /// <summary>
    /// Returns the last matching row before the first one whose LevelLimit exceeds WorldLevel, or
    /// null when no matching row qualifies before that point. Any IndexParam of zero or below skips
    /// the Parm filter, not just -1. Example: rows with limits 0 and 80 at world level 50 return
    /// the 0 row.
    /// </summary>
    public Tab_XianYuShengHuiAward GetBonusStage(int XianYuId, int AwardIndex, int WorldLevel, int IndexParam = -1)
    {
        
       
        
        Tab_XianYuShengHuiAward temp = null;
        var lst = GetAwardList();
        for (int i = 0; i < lst.Count; i++)
        {
            // -1表示不用比对这个参数
            if (IndexParam > 0)
            {
                if (IndexParam != lst[i].Parm)
                    continue;
            }
            if (lst[i].ParmSec == AwardIndex && lst[i].XianYuId == XianYuId)
            {
                if (WorldLevel < lst[i].LevelLimit)
                {
                    break;
                }
                else
                    temp = lst[i];
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns true when bit Index of the mission value with id Md is clear. Example: value 4 with
    /// Index 2 gives false.
    /// </summary>
    public bool GetTreasureRecord(int Index, int Md)
    {
        int temp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)Md);
        if ((temp & (0x01 << Index)) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void LingQuOnClick()
    {
        // Nothing is sent until a tier has been loaded.
        if (vInfo != null)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_DailyRechargeAward_Ask packet = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DailyRechargeAward_Ask();
            packet.AwardIndex = vInfo.ID;
            NetworkSystem.Instance.SendMessage(packet);

        }
    }
}
