/*
 * Shows a spending-rank activity panel with the player's own spending from
 * EMDI_Activity_Rank_Cost, the names of the top three rank entries, a countdown to
 * ServerCfg.ActivityRankEnd refreshed every frame, and the rewards for each of the three places.
 * Awake binds the widgets, then InitRank fills in the names and calls InitGift. For each place,
 * InitGift finds the Tab_XianYuShengHuiAward row for that place, the server award index and the
 * world level, and clones item cells into that place's grid, plus a class-specific item when the
 * stage has one. Clicking a name opens the player's own panel for their own entry or asks the
 * server for another player's info; first place is clickable only by its holder.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CostRankActivityLogic : ComponentBase
{

    /// <summary>
    /// 前三用户名
    /// </summary>
    private UILabel[] m_UserName;
    /// <summary>
    /// 剩余时间
    /// </summary>
    private UILabel m_TimeLable;
    /// <summary>
    /// 消耗
    /// </summary>
    private UILabel m_Cost;
    /// <summary>
    /// 用户信息
    /// </summary>
    private GameObject[] m_Info;

    /// <summary>
    /// 物品格子，前三
    /// </summary>
    private UIGrid[] m_ItemGrid;
    /// <summary>
    /// Template cell. It is the same object as m_RewardIcon, and every reward cell is a clone of
    /// it.
    /// </summary>
    private GameObject m_ItemObj;
    private UIItemCtrl m_RewardIcon;
    /// <summary>
    /// Returns true when bit Index of EMDI_Gain_Treasure_3 is clear. Example: value 2 gives false
    /// for Index 1 and true for Index 0.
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

    /// <summary>
    /// Fixed slot layout in the AttributeList: objects 0-2 are the place info holders, 3-5 their
    /// grids, 6 the cell template and 7-8 its quality effect and title. Labels 0-2 are the names, 3
    /// the countdown and 4 the spending.
    /// </summary>
    private void InitInspector()
    {
        var att = rootTransform.GetComponent<AttributeList>();
        m_Info = new GameObject[3];
        m_ItemGrid = new UIGrid[3];
        m_UserName = new UILabel[3];
        var lstObj = att.m_lstGameObj;
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(lstObj[6]);
        m_RewardIcon.SetQualityEffect(lstObj[7]);
        m_RewardIcon.SetItemTitle(lstObj[8]);
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            m_RewardIcon.BtnOnClick();
        }));
        m_Info[0] = lstObj[0];
        m_Info[1] = lstObj[1];
        m_Info[2] = lstObj[2];
        m_ItemGrid[0] = lstObj[3].GetComponent<UIGrid>();
        m_ItemGrid[1] = lstObj[4].GetComponent<UIGrid>();
        m_ItemGrid[2] = lstObj[5].GetComponent<UIGrid>();
        m_ItemObj = lstObj[6];
        var lstSprite = att.m_lstSprite;
        var lstLabel = att.m_lstLabel;
        m_UserName[0] = lstLabel[0];
        m_UserName[1] = lstLabel[1];
        m_UserName[2] = lstLabel[2];
        m_TimeLable = lstLabel[3];
        m_Cost = lstLabel[4];
        var lstButton = att.m_lstUIButton;
        lstButton[0].onClick.Add(new EventDelegate(Rank1));
        lstButton[1].onClick.Add(new EventDelegate(Rank2));
        lstButton[2].onClick.Add(new EventDelegate(Rank3));
        
    }

    public override void Awake()
    {
        InitInspector();
        
        InitRank();

    }
    public override void Update()
    {
        
        CountDown();

    }
    public void CountDown()
    {

        var endTime = GameManager.gameManager.ServerCfg.ActivityRankEnd;
        // Multiplying by 10000 turns milliseconds into 100-nanosecond ticks. CurServerTime is
        // therefore read as milliseconds since the DateTime epoch, which is the scale the
        // comparison with ActivityRankEnd needs.
        DateTime nowTime = new DateTime((long)(ServerTimeHelper.CurServerTime * 10000));
        if (nowTime < endTime)
        {
            var days = endTime - nowTime;
            // The day part is shown only when at least one full day remains. Example: 1 day 2
            // hours 3 minutes 4 seconds shows all four parts, while 23 hours 59 minutes shows only
            // hours, minutes and seconds.
            if (days.Days > 0)
            {
                m_TimeLable.text = days.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + days.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + days.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + days.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = days.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + days.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + days.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            // After the end time, the label switches to a fixed dictionary text.
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    public void Rank1()
    {
        RankBtnOnClick(0,m_UserName[0].gameObject);
    }
    public void Rank2()
    {
        RankBtnOnClick(1,m_UserName[1].gameObject);
    }
    public void Rank3()
    {
        RankBtnOnClick(2,m_UserName[2].gameObject);
    }
    /// <summary>
    /// Index is the place from 0 to 2. It selects both the rank entry and the info holder whose
    /// position is kept for the info popup.
    /// </summary>
    public void RankBtnOnClick(int Index,GameObject Rank)
    {
        
        var index = Index;

        var info = GameManager.gameManager.PlayerDataPool.GetActRankData(index);
        
        if (info == null)
        {
            return;
        }
        // First place can only be opened by the player who holds it; other players get no
        // response.
        if(index == 0 && (Singleton<ObjManager>.Instance.MainPlayer.GUID != info.UserGuid))
        {
            return;
        }
        // The player's own entry opens UI 16 and sends no request.
        if (Singleton<ObjManager>.Instance.MainPlayer.GUID == info.UserGuid)
        {
            UIManager.ShowUI(16);
            return;
                
        }
        var packet = new CG_CheckOtherPlayerInfo();
        packet.Guid = info.UserGuid;
        NetworkSystem.Instance.SendMessage(packet);

        var go = m_Info[index].transform.localPosition;
        // Stores the position of the clicked place's holder, for where the other player's info is
        // shown.
        GameManager.gameManager.PlayerDataPool.ChatUrlPosition = go;
    }
    public void InitRank()
    {
        var actMissionInfo = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Activity_Rank_Cost);

        // Raw value of the spending mission data, shown without formatting.
        m_Cost.text = actMissionInfo.ToString();
        for (int i = 0; i < 3; i++)
        {
            var info = GameManager.gameManager.PlayerDataPool.GetActRankData(i);
            if(info == null)
            {
                // Empty places get a placeholder dictionary text.
                m_UserName[i].text = StrDictionary.GetClientDictionaryString("#{1671032}");
            }
            else
            {
                if (Singleton<ObjManager>.Instance.MainPlayer.GUID == info.UserGuid)
                {
                    // The color prefix is written into the rank entry itself, so any later reader
                    // of that entry sees it as part of UserName.
                    info.UserName = "[00c200]" + info.UserName;
                }
                if (info != null)
                {
                    // First place shows the real name only to its holder; everyone else sees a
                    // fixed dictionary text.
                    if (i == 0)
                    {
                        if (Singleton<ObjManager>.Instance.MainPlayer.GUID == info.UserGuid)
                        {
                            m_UserName[i].text = info.UserName;
                        }
                        else
                        {
                            m_UserName[i].text = StrDictionary.GetClientDictionaryString("#{1671033}");
                        }

                    }
                    else
                        m_UserName[i].text = info.UserName;

                }
                else
                {
                    m_UserName[i].text = StrDictionary.GetClientDictionaryString("#{1671032}");
                }
            
            }

        }

        // Rewards are built after the names, once per InitRank call, and each call adds new cells
        // to the grids.
        InitGift();
    }

    public void InitGift()
    {
        var svrCfg = GameManager.gameManager.ServerCfg;
        // Only the presence of base entry 4 is checked; without it, no rewards are shown.
        var bounsBaseInfo = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(4);

        // Class index into MenPaiAwardList. Example: MenPai 30 gives 30/10 - 1 = 2, the third
        // class entry.
        var index = GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10 - 1;
        if (bounsBaseInfo == null)
        {
            return;
        }
        var nWorldLevel = svrCfg.ActivityRankWorldLvl;
        var index2 = svrCfg.ActivityRechargeAwardIndex;


        
      
        var lst = GetAwardList();

        // j is the place (0 for first) and is matched to rows with Parm j+1.
        for (int j = 0; j < 3; j++)
        {
            Tab_XianYuShengHuiAward temp = null;
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].ParmSec == index2 && lst[i].XianYuId == 4 && lst[i].Parm == j + 1)
                {
                    // Same stop rule per place: the scan ends at the first matching row above the
                    // world level and keeps the last matching row before it.
                    if (nWorldLevel < lst[i].LevelLimit)
                    {
                        break;
                    }
                    temp = lst[i];
                }
            }
            if (temp != null)
            {
                var bounsInfo = DataInstance<Tab_BonusByStage>.Instance.GetDataById(temp.AwardIdex);
                if (bounsInfo != null)
                {
                    //职业奖励
                    if (bounsInfo.MenPaiAwardList[index] > 0)
                    {
                        // The class item is added first, so it leads the place's grid. Its count
                        // comes from MenPaiNum, which is shared by all classes.
                        var itemGo = NGUITools.AddChild(m_ItemGrid[j].gameObject, m_ItemObj);
                        var itemCtrl = CheckAndAddComp<UIItemCtrl>(itemGo);
                        var att = rootTransform.GetComponent<AttributeList>();
                        var lstObj = att.m_lstGameObj;
                        itemCtrl.SetQualityEffect(lstObj[7]);
                        itemCtrl.SetItemTitle(lstObj[8]);
                        itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                        itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
                        {
                            itemCtrl.BtnOnClick();
                        }));

                        Games.Item.CItem item = new Games.Item.CItem();
                        item.ItemShowGetPath = false;
                        item.ItemId = bounsInfo.MenPaiAwardList[index];
                        item.ItemCount = bounsInfo.MenPaiNum;
                        itemCtrl.ChangeItem(item);
                        itemCtrl.m_ShowGetPath = false;

                    }
                    // Repositioning after each add keeps the grid laid out even when the stage has
                    // no class item.
                    m_ItemGrid[j].Reposition();
                    for (int i = 0; i < bounsInfo.ItemIDList.Count; i++)
                    {
                        // Item ids of zero or below are empty slots and add no cell.
                        if (bounsInfo.ItemIDList[i] <= 0)
                        {
                            m_ItemGrid[j].Reposition();
                            continue;
                        }
                        var itemGo = NGUITools.AddChild(m_ItemGrid[j].gameObject, m_ItemObj);
                        var itemCtrl = CheckAndAddComp<UIItemCtrl>(itemGo);
                        var att = rootTransform.GetComponent<AttributeList>();
                        var lstObj = att.m_lstGameObj;
                        itemCtrl.SetQualityEffect(lstObj[7]);
                        itemCtrl.SetItemTitle(lstObj[8]);
                        itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                        itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
                        {
                            itemCtrl.BtnOnClick();
                        }));
                        Games.Item.CItem itemTemp = new Games.Item.CItem();
                        itemTemp.ItemShowGetPath = false;
                        itemTemp.ItemId = bounsInfo.ItemIDList[i];
                        itemTemp.ItemCount = bounsInfo.ItemNumList[i];
                        itemCtrl.ChangeItem(itemTemp);
                        itemCtrl.m_ShowGetPath = false;
                        m_ItemGrid[j].Reposition();
                    }
                }
            }


        }
    }
    /// <summary>
    /// Copies every award table entry into a list in enumeration order, which the stop rule in
    /// InitGift depends on.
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
