/*
 * One reward entry in the ShenQiRenZhu panel, filled from a Tab_ShenQiRenZhuType row. Init stores
 * the row and stage and writes the requirement text, reward icon, amount and progress label. It
 * then rebuilds the item table with a single reward item and sets the buttons through UpdateStage;
 * SetStage later changes only the buttons. Progress text comes from GetLabelInfo, which reads live
 * player data only in some stages. Clicking the open button sends a request for the stored row's
 * ID, so Init must have run before the click.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.Item;
using System;

class ShenQiRenZhuTag : ComponentBase
{
    /// <summary>
    /// Its children are destroyed and rebuilt on every Init, then repositioned.
    /// </summary>
    public UITable m_ItemTable;
    //数据
    public GameObject m_ItemLabel;
    /// <summary>
    /// Template cloned under m_ItemTable for the reward item; it needs a child named Num.
    /// </summary>
    public GameObject m_ItemObj;
    public GameObject m_LabelObj;
    //CacheData
    public Tab_ShenQiRenZhuType vCurTab;
    public GameObject CanOpen;
    public GameObject Opened;
    public GameObject NoOpened;
    public int Index;
    /// <summary>
    /// Stage values: 0 not open, 1 claimed, 2 claimable. UpdateStage treats any other value like 0,
    /// but GetLabelInfo reads live player progress only when the stage is 0 or 3.
    /// </summary>
    private int nStage = 0;      // 0 表示未开启， 1表示已领取, 2 表示可开启

    /// <summary>
    /// CanOpen must be assigned before Awake, because its click handler is bound here.
    /// </summary>
    public override void Awake()
    {
        UIEventListener.Get(CanOpen).onClick = OnClickOpenBtn;
    }

    public void Init(Shark.Tab_ShenQiRenZhuType vTab, int Stage)
    {
        vCurTab = vTab;
        nStage = Stage;
        Index = vTab.ID;

        // The goal number is the default argument for the requirement text; goal type 2 replaces
        // it with the equip point name from GetEquipPointStr, which is null for points it does not
        // list.
        string vDes = vCurTab.GoalNum.ToString();
        if(vCurTab.GoalType == 2)
        {
            vDes = GetEquipPointStr(vCurTab.GoalNum);
        }

        NGUITools.DestroyChildren(m_ItemTable.transform);

        string vSprite = GetIconSpriteName(vCurTab.RewaredId);
        // GetLabelInfo reads nStage, so the stage has to be stored above before this call.
        string vLabel = GetLabelInfo(vTab);

        // 添加需求字典表
        m_ItemLabel.transform.Find("DicStr").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + vCurTab.DicStrId + "}", vDes);

        // 添加下方列表
        m_ItemLabel.transform.Find("Icon").GetComponent<UISprite>().spriteName = vSprite;
        // m_ItemLabel needs children named DicStr, Icon, MoneyNum and Label; Find returns null for
        // a missing one.
        m_ItemLabel.transform.Find("MoneyNum").GetComponent<UILabel>().text = vCurTab.RewaredNum.ToString();
        m_ItemLabel.transform.Find("Label").GetComponent<UILabel>().text = "(" + vLabel + ")";

        // 最下方列表
        CItem vItem = new CItem();
        // Only the id is set on the reward item; the amount shown comes from the RewaredNum
        // formatting below.
        vItem.ItemId = vCurTab.RewardItemId;
        GameObject vObj = NGUITools.AddChild(m_ItemTable.gameObject, m_ItemObj);
        UIItemCtrl vCtrl = CheckAndAddComp<UIItemCtrl>(vObj, true, null);
        vCtrl.ChangeItem(vItem);
        int nNum = vCurTab.RewaredNum;
        string vItemNum = nNum.ToString();
        // Large amounts are shortened with one optional decimal: 250000000 becomes "2.5" followed
        // by dictionary string 1669006, 15000 becomes "1.5" followed by 1669005, and 9999 stays
        // "9999".
        if (nNum / 100000000 > 0)
        {
            float vTemp = 1f * nNum / 100000000f;
            vItemNum = vTemp.ToString("0.#") + StrDictionary.GetClientDictionaryString("#{1669006}");       // 亿
        }
        else if (nNum / 10000 > 0)
        {
            float vTemp = 1f * nNum / 10000f;
            vItemNum = vTemp.ToString("0.#") + StrDictionary.GetClientDictionaryString("#{1669005}");       // 万
        }

        vObj.transform.Find("Num").GetComponent<UILabel>().text = vItemNum;
        vObj.gameObject.SetActive(true);
        m_ItemTable.Reposition();

        // Runs after the layout, so the buttons match the stage just stored.
        UpdateStage();

        // The effect is attached to CanOpen on every Init call.
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", CanOpen, 0, "BG_FirstEffect", -1, null);
    }

    /// <summary>
    /// Updates only the three stage buttons; the progress label keeps the text Init wrote.
    /// </summary>
    public void SetStage(int Stage)
    {
        nStage = Stage;
        UpdateStage();
    }

    /// <summary>
    /// Stage 1 shows Opened, stage 2 shows CanOpen, and every other value shows NoOpened, so
    /// exactly one of the three objects is active.
    /// </summary>
    private void UpdateStage()
    {
        if (nStage == 1)
        {
            CanOpen.SetActive(false);
            Opened.SetActive(true);
            NoOpened.SetActive(false);
        }
        else if (nStage == 2)
        {
            CanOpen.SetActive(true);
            Opened.SetActive(false);
            NoOpened.SetActive(false);
        }
        else
        {
            CanOpen.SetActive(false);
            Opened.SetActive(false);
            NoOpened.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the "current/goal" text. With stage 0 or 3 it reads the player's current values; with any
    /// other stage it shows the goal as fully met. An unknown goal type returns an empty string.
    /// </summary>
    public string GetLabelInfo(Tab_ShenQiRenZhuType vTab)       // 获取切换的内容
    {
        int nGoalType = vTab.GoalType;
        // Goal type 1 compares RealPMDefence with GoalNum, so 3200 against 5000 shows "3200/5000";
        // goal type 2 is always reported as unmet here.
        if (nStage == 0 || nStage == 3)
        {
            switch (nGoalType)
            {
                    // 总力量
                case 1:
                    int nCasDefence = (int)GameManager.gameManager.PlayerDataPool.AttrData.RealPMDefence;
                    return (nCasDefence.ToString() + "/" + vTab.GoalNum);

                case 2:
                    return "0/1";

                    // 全身装备总星级
                case 3:
                    int nCasStarCount = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount();
                    return (nCasStarCount.ToString() + "/" + vTab.GoalNum);

                    // 全身X件【XX套装】附灵
                case 4:
                    int nCasCntt = 0;
                    // Checks equip slots 0 to 9 and counts every suit stone whose Id equals the
                    // row's Param, so two matching stones in one slot count twice.
                    for (int i = 0; i < 10; ++i)
                    {
                        List<EquipSetStone> vSetStone = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(i);
                        for (int j = 0; j < vSetStone.Count; ++j)
                        {
                            if (vSetStone[j].Id == vTab.Param)
                            {
                                ++nCasCntt;
                            }
                        }
                    }
                    return (nCasCntt.ToString() + "/" + vTab.GoalNum);
            }
        }
        else
        {
            // Outside stages 0 and 3 the progress is shown as complete without reading player
            // data.
            switch (nGoalType)
            {
                case 2:
                    return "1/1";

                case 1:
                case 3:
                case 4:
                    return (vTab.GoalNum.ToString() + "/" + vTab.GoalNum);
            }
        }
      
        return "";
    }

    //装备品级
    public string GetEquipPointStr(int nPoint)
    {
        // Returns null for any point not listed below.
        string vName = null;
        switch (nPoint)
        {
            case (int)EEquipPoint.EEQUIPPOINT_EQUAL:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662406}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_COMMON:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662407}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_NOCOMMON:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662408}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_PERFECT:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662409}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_SHENBING:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662410}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_SHIBING:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662411}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_XIANBING:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662412}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_YIJIANG:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1662413}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_XIAODI:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1669134}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_HUANGQIAN:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1669134}");
                }
                break;
            case (int)EEquipPoint.EEQUIPPOINT_TIANQIAN:
                {
                    vName = StrDictionary.GetClientDictionaryString("#{1669145}");
                }
                break;
        }

        return vName;
    }

    //获得奖励相关信息
    public string GetIconSpriteName(int nId)
    {
        // Maps a money type id to an icon sprite and returns "" for ids not listed; several types
        // share a sprite, such as SCORE and GUILD_CONTRIBUTION.
        string vSpriteName = "";
        switch ((MONEYTYPE)nId)
        {
            case MONEYTYPE.UNLOCK:   // 绑定元宝：元宝图标
                {
                    vSpriteName = "gold_001";
                }
                break;
            case MONEYTYPE.SILVER: // 银两：银两图标
                {
                    vSpriteName = "gold_003";
                }
                break;
            case MONEYTYPE.JIANGHUNZHI: // 将魂值：将魂值图标
                {
                    vSpriteName = "gold_005";
                }
                break;
            case MONEYTYPE.SCORE: // 积分：积分图标
                {
                    vSpriteName = "gold_008";
                }
                break;
            case MONEYTYPE.UNITE:  // 元宝:  元宝图标
                {
                    vSpriteName = "gold_010";
                }
                break;

            case MONEYTYPE.GUILD_CONTRIBUTION: // 帮派贡献值: 帮派贡献图标
                {
                    vSpriteName = "gold_008";
                }
                break;

            case MONEYTYPE.POINT_POWER:    // 体力点: 体力点
                {
                    vSpriteName = "gold_009";
                }
                break;
            case MONEYTYPE.STEP_NEED:      //体力
                {
                    vSpriteName = "gold_012";

                }
                break;
            case MONEYTYPE.SUIT_VALUE:     // 灵值
                {
                    vSpriteName = "gold_010";
                }
                break;

            case MONEYTYPE.STEP_DEGREE:     // 积分：积分图标
                {
                    vSpriteName = "gold_013";
                }
                break;
            //仙盟珍宝
            case MONEYTYPE.HOTPOT_DEGREE:
            {
                vSpriteName = "gold_007";
            }
                break;
            case MONEYTYPE.BOLD_MONEY:
            {
                vSpriteName = "gold_015";
            }
                break;
            case MONEYTYPE.ZHOUTIANGOLD:
            {
                vSpriteName = "gold_017";
            }
                break;
            case MONEYTYPE.CHARM:
            {
                vSpriteName = "gold_016";
            }
                break;
        }
        return vSpriteName;
    }

    public void OnClickOpenBtn(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);

        // Type is sent as 0 and Index as the row ID stored by Init; if Init has not run, vCurTab
        // is null.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShenQiRenZhu_Ask vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShenQiRenZhu_Ask();
        vMsg.Type = 0;
        vMsg.Index = vCurTab.ID;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    public void OnClickItem(GameObject Go)
    {
        
    }
}
