/*
 * Tracks progress and combat power for the player's star soul units. GetCurRate walks the sorted
 * strengthen rows, and each row's GoalNum serves both as a target count and as a unit id. The
 * count is the number of held units with an id from 1 up to that goal. The message names the unit
 * whose id equals the current row's goal. GetCombatPower adds attack-based combat power for each
 * held unit whose level reaches its unlock level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class AnalyzeLogicSuiCong : AnalyzeLogic
{
    public AnalyzeLogicSuiCong()
    {
        IsFull = false;

        DataList = new List<Tab_StrengthenBase>();
        foreach (var value in DataInstance<Tab_StrengthenBase>.Instance.GetData().Values)
        {
            if (value.UseLogic == (int)EStrengthenLogic.LogicType_SuiCong)
            {
                DataList.Add(value);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare mySortClass = new AnalyzeSortCompare();
            DataList.Sort(mySortClass);

            Name = StrDictionary.GetClientDictionaryString("#{1669039}");
            Icon = DataList[0].Icon;
        }
    }


    public override string GetCurRate()
    {
        base.GetCurRate();

        int nIndex = 0;
        for (int i = 0; i < DataList.Count; ++i)
        {
            Tab_StrengthenBase pietyData = DataList[i];

            // The count is recomputed for each row because it depends on that row's goal. Example:
            // held ids 3, 7 and 12 with a goal of 10 count 2, which is below 10, so the walk stops
            // on that row.
            int nGetActiveSuiCongNum = GetActiveSuiCongNum(pietyData);
            CurStrengthenBaseData = pietyData;
            CurRate = nGetActiveSuiCongNum;

            if (pietyData.GoalNum > nGetActiveSuiCongNum)
            {
                break;
            }

            nIndex++;
        }


        string strColor = "[43596b]";

        // The goal number is looked up as a unit id, and that unit's name fills the message. Full
        // and partial progress produce the same text and differ only in IsFull.
        Tab_StarSoulUnitBase dataTabStarSoul = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurStrengthenBaseData.GoalNum);
        string strQualityName = dataTabStarSoul.Name;

        if (nIndex == DataList.Count)
        {
            IsFull = true;

            CurStrengthenBaseData = DataList[nIndex - 1];


            strColor = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", strQualityName);
        }
        else
        {
            strColor = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", strQualityName);
        }

        return strColor;
    }

    public override int GetCombatPower()
    {
        base.GetCombatPower();

        float nCombatPower = 0;

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit> vSuiCongList = GameManager.gameManager.PlayerDataPool.StarSoulData.StarSoulList;
        for (int i = 0; i < vSuiCongList.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit tmpSuiCong = vSuiCongList[i];
            if (tmpSuiCong.Id <= 0)
            {
                continue;
            }
            
            Tab_StarSoulUnitBase starSoulBase = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(tmpSuiCong.Id);
            // Units with no base row, or whose level is below UnLockAttr, add nothing.
            if (starSoulBase == null
                || (starSoulBase != null && starSoulBase.UnLockAttr > tmpSuiCong.Level))
            {
                continue;
            }


            // Level rows are keyed by id × 100 + level, so unit 12 at level 5 reads row 1205.
            Tab_StarSoulUnitLevel levelData = DataInstance<Tab_StarSoulUnitLevel>.Instance.GetDataById(tmpSuiCong.Id * 100 + tmpSuiCong.Level);
            if(levelData == null)
            {
                continue;
            }


            //这里找不到策划表里的属性，临时用攻击力替代   48是随从属性的id和48士兵攻击力是不同的
            nCombatPower += MyUtility.CalcCombatPowerByAdd(levelData.Attack, 48);
        }


        return (int)nCombatPower;
    }

    public override bool IsDone()
    {
        return base.IsDone();
    }

    //随从激活 
    private int GetActiveSuiCongNum(Tab_StrengthenBase vData)
    {
        int nCount = 0;

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit> vSuiCongList = GameManager.gameManager.PlayerDataPool.StarSoulData.StarSoulList;
        for (int i = 0; i < vSuiCongList.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSoulDataUnit tmpSuiCong = vSuiCongList[i];
            // Ids of 0 or below are empty entries and are never counted.
            if (tmpSuiCong.Id <= 0)
            {
                continue;
            }

            if (vData.GoalNum >= tmpSuiCong.Id)
            {
                nCount++;
            }
        }


        return nCount;
    }

}
