/*
 * Shows one reward-retrieval row: Init binds the row's widgets by index from the attribute list,
 * stores the table row and the remaining normal and VIP counts, then calls SetStage. SetStage
 * redraws three things from that shared state: the reward grid (AddItem), the cost label
 * (SetMoney) and the count text and buttons (SetTimes). Stage 1 reads the High item lists, ratios
 * and cost; any other stage reads the Low ones. AddItem adds extra reward cells by the base row's
 * FindType. A click either sends the retrieval request at once or opens a second window, which
 * gets the current state through an event.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Games.LogicObj;
using Shark;
using System;

public class FindReward : ComponentBase
{
    public UILabel m_FindTime;
    public GameObject m_ItemTag;
    public UIScrollView m_ScrollView;
    public UIGrid m_Gird;
    public UISprite m_MoneyTypeSrpite;
    public UILabel m_MoneyLabel;

    public GameObject m_Btn;
    public GameObject m_OK;

    public UILabel m_ActiveName;
    public GameObject m_Money;
    /// <summary>
    /// Selected stage; 1 picks the High values and any other value the Low ones. SetStage assigns
    /// it before it redraws anything.
    /// </summary>
    private int nStage;
    private Tab_FindRewardClass vCurTab;

    /// <summary>
    /// Item ids passed to FindRewardItem for the exp and money cells. The methods below use them as
    /// the cell item id.
    /// </summary>
    private const int Exp = 150000003;
    private const int Money = 150000010;
    /// <summary>
    /// Remaining normal and VIP counts. OnClickFind and the second window read their sum.
    /// </summary>
    private int RealTimes;
    private int VipTime;

    /// <summary>
    /// Widgets are taken by fixed position in the attribute list, so the prefab's list order must
    /// match indexes 0 to 9. If the base row is missing, the method returns before it stores the
    /// counts or the tab, and SetStage is not called.
    /// </summary>
    public void Init(Tab_FindRewardClass vTab, int nRealTimes, int Stage, int nVipTime)
    {
        List<GameObject> m_Attr = this.GetAttrList().m_lstGameObj;
        m_FindTime = m_Attr[0].GetComponent<UILabel>();
        m_ItemTag = m_Attr[1];
        m_ScrollView = m_Attr[2].GetComponent<UIScrollView>();
        m_Gird = m_Attr[3].GetComponent<UIGrid>();
        m_MoneyTypeSrpite = m_Attr[4].GetComponent<UISprite>();
        m_MoneyLabel = m_Attr[5].GetComponent<UILabel>();
        m_Btn = m_Attr[6];
        m_OK = m_Attr[7];
        m_ActiveName = m_Attr[8].GetComponent<UILabel>();
        m_Money = m_Attr[9];

        UIEventListener.Get(m_Btn.transform.Find("Btn").gameObject).onClick = OnClickFind;
        var data = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(vTab.BaseID);
        if (null == data)
            return;
        // A negative count is shown and sent as 0.
        if(nRealTimes<0)
        {
            nRealTimes = 0;
        }
        m_ActiveName.text = data.Name;
        this.RealTimes = nRealTimes;
        this.VipTime = nVipTime;
        vCurTab = vTab;
        SetStage(Stage, nRealTimes);
    }

    /// <summary>
    /// Can be called again after Init to switch stage. Every redraw step reads nStage, so it is
    /// assigned first.
    /// </summary>
    public void SetStage(int Stage, int nRealTimes)
    {
        nStage = Stage;
        AddItem();
        SetMoney();
        SetTimes(nRealTimes);
    }

    /// <summary>
    /// The VIP text, which shows both counts, is used only when all four hold: stage 1, the
    /// player's VIP level is above 0, the row is marked IsVIP and VipTime is above 0. Otherwise
    /// only the normal count is shown. In either case, a total of 0 hides the button and money
    /// widgets and shows m_OK.
    /// </summary>
    private void SetTimes(int nRealTimes)
    {
        this.RealTimes = nRealTimes;
        var data = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
        if(null != data)
        {
            if (nStage == 1 && GameManager.gameManager.PlayerDataPool.VipLvl > 0 && data.IsVIP && VipTime > 0)
            {
                m_FindTime.text = StrDictionary.GetClientDictionaryString("#{36013}", new object[]{this.RealTimes, this.VipTime});
                if (this.RealTimes + this.VipTime == 0)
                {
                    m_Btn.SetActive(false);
                    m_OK.SetActive(true);
                    m_Money.SetActive(false);
                }
                else
                {
                    m_Btn.SetActive(true);
                    m_OK.SetActive(false);
                    m_Money.SetActive(true);
                }
            }
            else
            {
                m_FindTime.text = StrDictionary.GetClientDictionaryString("#{36014}", new object[]{this.RealTimes});
                if (this.RealTimes == 0)
                {
                    m_Btn.SetActive(false);
                    m_OK.SetActive(true);
                    m_Money.SetActive(false);
                }
                else
                {
                    m_Btn.SetActive(true);
                    m_OK.SetActive(false);
                    m_Money.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Stage 1 sets one sprite and compares the price with the sum of the player's UnBindMallCoin
    /// and BindGold. Other stages compare LowCost with UnBindGold alone. The price gets one color
    /// tag when the player has less than the price and another when they have enough.
    /// </summary>
    private void SetMoney()
    {
        var data = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
        if (null != data)
        {
            if (nStage == 1)
            {
                m_MoneyTypeSrpite.spriteName = "gold_015";
                long Money = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(EMoneyType.MT_UnBindMallCoin) + GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(EMoneyType.MT_BindGold);
                // With no normal count left but VIP count remaining, the price adds a buy cost.
                // The chain is ActicityBaseIDList[0] to ActivityBase.CopySceneID, then
                // CopySceneLimit.BuyCostID, then MopUpBase.CountMaxList[0]. For example, HighCost
                // 20 plus 10 gives 30. If any lookup in the chain fails, the label keeps its
                // previous text.
                if (RealTimes == 0 && VipTime != 0)
                {
                    Tab_ActivityBase ActivityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(data.ActicityBaseIDList[0]);
                    if (null != ActivityBase)
                    {
                        Tab_CopySceneLimit CopySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(ActivityBase.CopySceneID);
                        if (null != CopySceneLimit)
                        {
                            Tab_MopUpBase MopUpBase = DataInstance<Tab_MopUpBase>.Instance.GetDataById(CopySceneLimit.BuyCostID);
                            if (null != MopUpBase)
                            {
                                if (Money < data.HighCost + MopUpBase.CountMaxList[0])
                                {
                                    m_MoneyLabel.text = "[FF0A0AFF]" + (data.HighCost + MopUpBase.CountMaxList[0]);
                                }
                                else
                                {
                                    m_MoneyLabel.text = "[1851A6FF]" + (data.HighCost + MopUpBase.CountMaxList[0]);
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    if(Money < data.HighCost)
                    {
                        m_MoneyLabel.text = "[FF0A0AFF]" + data.HighCost;
                    }
                    else
                    {
                        m_MoneyLabel.text = "[1851A6FF]" + data.HighCost;
                    }
                }
                
            }
            else
            {
                m_MoneyTypeSrpite.spriteName = "gold_001";
                if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(EMoneyType.MT_UnBindGold) < data.LowCost)
                {
                    m_MoneyLabel.text = "[FF0A0AFF]" + data.LowCost;
                }
                else
                {
                    m_MoneyLabel.text = "[1851A6FF]" + data.LowCost;
                }
            }
        }
    }

    //经验副本找回
    private void AddExpCopySceneItem(Tab_FindRewardBase vBase)
    {
        // Exp is taken from the offline reward row that fits the player's defence and level,
        // scaled by combat power. If that gives 0, the daily-active bonus is used instead.
        long CombatValue = GameManager.gameManager.PlayerDataPool.AttrData.CombatValue;
        int PMDefence = GameManager.gameManager.PlayerDataPool.AttrData.PMDefence;
        int Level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        //得到战斗力临界值的经验奖励
        var em = DataInstance<Tab_OfflineReward>.Instance.GetData().GetEnumerator();
        Tab_OfflineReward ChoosenRes = null;
        // Walks the rows in enumeration order and stops at the first row whose defence or level
        // requirement is above the player's. The last row that passed is kept, so the choice
        // depends on the rows being ordered by rising requirement. If the first row already fails,
        // no row is chosen and BaseExp stays 0.
        while (em.MoveNext())
        {
            if (em.Current.Value.RecMinDef > PMDefence) break;
            if (em.Current.Value.RecMinLv > Level) break;
            ChoosenRes = em.Current.Value;
        }
        long BaseExp = 0;
        if (null != ChoosenRes)
        {
            
            // Clamped to between 1 and 1.5. For example, CombatValue 40000 against
            // StandardAttrpower 10000 gives sqrt(4) = 2, clamped to 1.5. With StandardExp 1000 and
            // ExpRate 1, BaseExp becomes 1500.
            float k = Mathf.Sqrt((float)CombatValue / (float)ChoosenRes.StandardAttrpower);
            if(k> 1.5f)
            {
                k = 1.5f;
            }
            else if(k<1.0f)
            {
                k = 1.0f;
            }
            BaseExp = (long)((float)ChoosenRes.StandardExp * k * GameManager.Instance.PlayerDataPool.ExpRate);
        }

        if (BaseExp == 0)
        {
            // The lowest three digits of the daily-active value select the bonus row, e.g. 2045
            // gives row 45. ParamList[0] of the base row is bounds-checked as an index into that
            // row's list, and no cell is added if it is out of range.
            var ActiveValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_DailyActive);
            Tab_ActivityBonus TabActivityBonus = DataInstance<Tab_ActivityBonus>.Instance.GetDataById(ActiveValue % 1000);
            if (null == TabActivityBonus)
                return;


                if (vBase.ParamList[0] >= 0 && vBase.ParamList[0] < TabActivityBonus.ParamList.Count)
                {
                    long ItemCount = 0;
                    if (nStage == 1)
                        ItemCount = (long)(vBase.HighRatio * TabActivityBonus.ParamList[vBase.ParamList[0]] * vBase.Ratio);
                    else
                        ItemCount = (long)(vBase.LowRatio * TabActivityBonus.ParamList[vBase.ParamList[0]] * vBase.Ratio);
                    GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
                    FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
                    FRitem.Init_FindRewardItem(Exp, ItemCount);
                }

        }
        else
        {
            long ItemCount = 0;
            // The bonus row is looked up by player level, and element 42 of its list multiplies
            // the stage ratio and BaseExp. If the row is missing, the exp cell is still added with
            // count 0.
            Tab_ActivityBonus actvitiybonus = DataInstance<Tab_ActivityBonus>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.Level);
            if(null != actvitiybonus)
            {
                if (nStage == 1)
                {
                    ItemCount = (long)(vBase.HighRatio * BaseExp * actvitiybonus.ParamList[42]);
                }
                else
                {
                    ItemCount = (long)(vBase.LowRatio * BaseExp * actvitiybonus.ParamList[42]);
                }
            }
            
            GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
            FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
            FRitem.Init_FindRewardItem(Exp, ItemCount);
        }
    }

    //日常找回
    private void AddRiChangItem(Tab_FindRewardBase vBase)
    {
        Int32 MissionCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_DailyActive);
        // Keeps the lowest three digits of the daily-active value, e.g. 3012 gives 12, as the
        // round-level id. Bonus row 10 supplies the rates.
        Int32 MissionLevel = MissionCount % 1000;
        Tab_ActivityBase ActivityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vBase.ActicityBaseIDList[0]);
        Tab_MissionRoundLevel MissionLevelBase = DataInstance<Tab_MissionRoundLevel>.Instance.GetDataById(MissionLevel);
        if (null == MissionLevelBase)
            return;
        Tab_MissionRoundBonus MissionBonus = DataInstance<Tab_MissionRoundBonus>.Instance.GetDataById(10);
        if (null == MissionBonus)
            return;
        long BindMoneyRate = MissionBonus.BindMoneyRateList[0];
        long ExpRate = MissionBonus.ExpRateList[0];
        // Rates are divided by 1,000,000 and the result rounded up. For example, a rate of 500000
        // halves a BindMoney of 301 to 150.5, which becomes 151.
        long BindMoney = (long)Math.Ceiling(MissionLevelBase.BindMoney * (BindMoneyRate / (10000 * 100.0f)));
        // This local Exp hides the constant, so the cell below uses FindReward.Exp for the item
        // id.
        long Exp = (long)Math.Ceiling(MissionLevelBase.Exp * (ExpRate / (10000 * 100.0f)));
        float Ratio;
        if (nStage == 1)
            Ratio = vBase.HighRatio;
        else
            Ratio = vBase.LowRatio;

        GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
        FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
        FRitem.Init_FindRewardItem(FindReward.Exp, (long)(Ratio * Exp));
        // The bound-money cell is added only in stage 1; other stages show exp alone.
        if (nStage == 1)
        {
            GameObject itemObj1 = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
            FindRewardItem FRitem1 = this.CheckAndAddComp<FindRewardItem>(itemObj1);
            FRitem1.Init_FindRewardItem(Money, (long)(Ratio * BindMoney));
        }
    }
    //非RealTime活动找回
    private void AddActivityItem(Tab_FindRewardBase vBase)
    {
        Int32 ActiveValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_DailyActive);
        Tab_ActivityBonus TabActivityBonus = DataInstance<Tab_ActivityBonus>.Instance.GetDataById(ActiveValue % 1000);
        if (null == TabActivityBonus)
            return;
        // ParamList[1] equal to 1 makes the cell an exp cell; any other value makes it a money
        // cell. In both cases the amount is the bonus value at index ParamList[0], times the stage
        // ratio and vBase.Ratio, truncated to long.
        if (vBase.ParamList[1] == 1)
        {
            if (vBase.ParamList[0] >= 0 && vBase.ParamList[0] < TabActivityBonus.ParamList.Count)
            {
                long ItemCount = 0;
                if (nStage == 1)
                    ItemCount = (long)(vBase.HighRatio * TabActivityBonus.ParamList[vBase.ParamList[0]] * vBase.Ratio);
                else
                    ItemCount = (long)(vBase.LowRatio * TabActivityBonus.ParamList[vBase.ParamList[0]] * vBase.Ratio);
                GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
                FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
                FRitem.Init_FindRewardItem(Exp, ItemCount);
            }
        }
        else
        {
            if (vBase.ParamList[0] >= 0 && vBase.ParamList[0] < TabActivityBonus.ParamList.Count)
            {
                long ItemCount = 0;
                if (nStage == 1)
                    ItemCount = (long)(vBase.HighRatio * TabActivityBonus.ParamList[vBase.ParamList[0]] * vBase.Ratio);
                else
                    ItemCount = (long)(vBase.LowRatio * TabActivityBonus.ParamList[vBase.ParamList[0]] * vBase.Ratio);
                GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
                FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
                FRitem.Init_FindRewardItem(Money, ItemCount);
            }
        }
        
    }


    /// <summary>
    /// The next id is the stored id plus 1. A stored 0 becomes 1, which is replaced by the type's
    /// starting id. The id is capped at the config Param. If its lowest three digits are above 9,
    /// it moves to the first id of the next thousand: 101010 gives (101 + 1) * 1000 + 1 = 102001.
    /// Returns -1 if the config row is missing or the type is neither Skill nor Wing.
    /// </summary>
    public int GetNextJuLingCSbaseId(EJuLingCsType vType)
    {
        Int32 nextCSbaseId = -1;
        if (vType == EJuLingCsType.Skill)
        {
            nextCSbaseId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuLingCsSkillBaseId) + 1;
            if (nextCSbaseId == 1)
                nextCSbaseId = 101001;

            Tab_ClientConfig curTabClient = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2400);
            if (null == curTabClient)
                return -1;
            if (nextCSbaseId >= curTabClient.Param)
                nextCSbaseId = curTabClient.Param;

            if ((nextCSbaseId % 1000) > 9)
            {
                nextCSbaseId = (nextCSbaseId / 1000 + 1) * 1000 + 1;
            }

        }
        else if (vType == EJuLingCsType.Wing)
        {
            nextCSbaseId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuLingCsWingBaseId) + 1;
            if (nextCSbaseId == 1)
                nextCSbaseId = 201001;

            Tab_ClientConfig curTabClient = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2401);
            if (null == curTabClient)
                return -1;
            if (nextCSbaseId >= curTabClient.Param)
                nextCSbaseId = curTabClient.Param;

            if ((nextCSbaseId % 1000) > 9)
            {
                nextCSbaseId = (nextCSbaseId / 1000 + 1) * 1000 + 1;
            }
        }
        return nextCSbaseId;
    }

    private void AddJuLingFuBenItem(Tab_FindRewardBase vFindBase)
    {
        // ParamList[2] of the base row is cast to the type. It also decides the cell's item id:
        // Wing gets one id and every other value gets the other.
        Tab_JuLingCSbase curTabBase = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(GetNextJuLingCSbaseId((EJuLingCsType)vFindBase.ParamList[2]));
        if (null == curTabBase)
            return;

        long ItemCount = 0;
        if (nStage == 1)
            ItemCount = (long)(vFindBase.HighRatio * curTabBase.Totaljifen * vFindBase.Ratio);
        else
            ItemCount = (long)(vFindBase.LowRatio * curTabBase.Totaljifen * vFindBase.Ratio);
        if(vFindBase.ParamList[2]==(int)EJuLingCsType.Wing)
        {
            GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
            FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
            FRitem.Init_FindRewardItem(150000022, ItemCount);
        }
        else
        {
            GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
            FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
            FRitem.Init_FindRewardItem(150000023, ItemCount);
        }
         
    }

    /// <summary>
    /// Existing cells are destroyed first, so calling SetStage again replaces the grid instead of
    /// adding to it.
    /// </summary>
    public void AddItem()
    {
        NGUITools.DestroyChildren(m_Gird.transform);
        if (nStage == 1)
        {
            for (int i = 0; i < vCurTab.HighItemIDList.Count;i++ )
            {
                // An id of -1 marks an empty slot. The count comes from the list entry at the same
                // index, and true adds the per-item suffix to small counts.
                if (vCurTab.HighItemIDList[i] != -1)
                {
                    GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
                    FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
                    FRitem.Init_FindRewardItem(vCurTab.HighItemIDList[i], vCurTab.HighItemCountList[i], true);
                }
            }

            if (vCurTab.HighExp != -1)
            {
                GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
                FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
                FRitem.Init_FindRewardItem(Exp, vCurTab.HighExp);
            }
            Tab_FindRewardBase tabFindBase = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
            if (null != tabFindBase)
            {
                // FindType 1 adds an activity cell, 2 a daily cell and 3 an exp copy-scene cell.
                // Type 5 adds both the activity cell and the next-stage cell. Other types add no
                // extra cells.
                switch (tabFindBase.FindType)
                {
                    case 1:
                        AddActivityItem(tabFindBase);
                        break;
                    case 2:
                        AddRiChangItem(tabFindBase);
                        break;
                    case 3:
                        AddExpCopySceneItem(tabFindBase);
                        break;
                    case 5:
                        AddActivityItem(tabFindBase);
                        AddJuLingFuBenItem(tabFindBase);
                        break;
                }
            }

        }
        else
        {
            for (int i = 0; i < vCurTab.HighItemIDList.Count; i++)
            {
                if (vCurTab.LowItemIDList[i] != -1)
                {
                    GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
                    FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
                    FRitem.Init_FindRewardItem(vCurTab.LowItemIDList[i], vCurTab.LowItemCountList[i], true);
                }
            }

            if (vCurTab.LowExp != -1)
            {
                GameObject itemObj = NGUITools.AddChild(m_Gird.gameObject, m_ItemTag);
                FindRewardItem FRitem = this.CheckAndAddComp<FindRewardItem>(itemObj);
                FRitem.Init_FindRewardItem(Exp, vCurTab.LowExp);
            }

            Tab_FindRewardBase tabFindBase = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
            if (null != tabFindBase)
            {
                switch (tabFindBase.FindType)
                {
                    case 1:
                        AddActivityItem(tabFindBase);
                        break;
                    case 2:
                        AddRiChangItem(tabFindBase);
                        break;
                    case 3:
                        AddExpCopySceneItem(tabFindBase);
                        break;
                    case 5:
                        AddActivityItem(tabFindBase);
                        AddJuLingFuBenItem(tabFindBase);
                        break;
                }
            }
        }
        // Grid layout and scroll position are reset only after every cell has been added, so the
        // new children are placed and scrolled into view.
        m_Gird.Reposition();
        m_ScrollView.ResetPosition();
    }

    public void OnClickFind(GameObject m_Go)
    {
        // When exactly one retrieval is left in total, the request goes straight to the server
        // with the stage, the tab id and the count. Any other total opens the FindRewardTwice
        // window instead.
        if (RealTimes + VipTime == 1)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundId.Button);
            var msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
            msg.Type = (int)GC_DispatchEventList.GC_SearchFriend_Ret.ECG_RewardType.DailyMissionCount;
            msg.nParam1 = nStage;
            msg.nParam2 = vCurTab.ID;
            msg.nParam3 = RealTimes + VipTime;
            NetworkSystem.Instance.SendMessage(msg);
        }
        else
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundId.Close);
            UIManager.ShowUI((int)EUIWindowId.FindRewardTwice, InitFindTwicePanel);
        }
    }

    /// <summary>
    /// Callback for when the window is shown. The new window is passed the current tab, counts and
    /// stage through the event, not through direct references.
    /// </summary>
    void InitFindTwicePanel(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.FindRewardTwice_Init, vCurTab, RealTimes, nStage, VipTime);
    }
  
}
