/*
 * Tracks progress and combat power from the player's current Tab_AdvancedBase entry, read from
 * RealmData.AdvancedData. GetCurRate compares each sorted strengthen row's ParamList[0], a
 * Tab_AdvancedBase id, against the current id and names the first row not yet reached.
 * GetCombatPower sums the added attributes of the Tab_AdvancedBase rows up to the current id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

public class AnalyzeLogicTitle : AnalyzeLogic
{
    public AnalyzeLogicTitle()
    {
        IsFull = false;

        DataList = new List<Tab_StrengthenBase>();
        foreach (var value in DataInstance<Tab_StrengthenBase>.Instance.GetData().Values)
        {
            if (value.UseLogic == (int)EStrengthenLogic.LogicType_UpTitle)
            {
                DataList.Add(value);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare mySortClass = new AnalyzeSortCompare();
            DataList.Sort(mySortClass);

            Name = StrDictionary.GetClientDictionaryString("#{1669040}");
            Icon = DataList[0].Icon;
        }
    }


    public override string GetCurRate()
    {
        base.GetCurRate();
        int nCurTitleId = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID;

        int nIndex = 0;
        for (int i = 0; i < DataList.Count; ++i)
        {
            Tab_StrengthenBase pietyData = DataList[i];
            CurStrengthenBaseData = pietyData;

            // A row passes while its required id is at most the current one. For example, current
            // id 5 with required ids 3, 5 and 8 stops on 8 and names that entry.
            if (pietyData.ParamList[0] > nCurTitleId)
            {
                break;
            }

            nIndex++;
        }

        Tab_AdvancedBase dataTabTitle = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(CurStrengthenBaseData.ParamList[0]);
        // If the required id has no table row, the method returns an empty string before IsFull is
        // considered.
        if (dataTabTitle == null)
        {
            return string.Empty;
        }

        string strColor = "[43596b]";
        if (nIndex == DataList.Count)
        {
            IsFull = true;

            CurStrengthenBaseData = DataList[nIndex - 1];

            strColor = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", dataTabTitle.Name);
        }
        else
        {
            strColor = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", dataTabTitle.Name);
        }

        return strColor;
    }

    public override int GetCombatPower()
    {
        base.GetCombatPower();


        float nCombatPower = 0;

        Tab_AdvancedBase tagAdvanceData = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData;
        //称号是不带等级的，策划表格都是1，所以可以这样计算
        foreach (KeyValuePair<int, Tab_AdvancedBase> iter in DataInstance<Tab_AdvancedBase>.Instance.GetData())
        {
            int nId = iter.Key;
            Tab_AdvancedBase tagZhaoHuanData = iter.Value;
            // The walk stops at the first row whose id exceeds the current one, so only the rows
            // met before it are summed.
            if (nId > tagAdvanceData.ID)
            {
                break;
            }
            // AddAttrTypeList and AddAttrList are read in parallel by index, and a type of -1
            // marks an empty slot.
            for (int i = 0; i < tagZhaoHuanData.AddAttrTypeList.Count; ++i)
            {
                int nAttrType = tagZhaoHuanData.AddAttrTypeList[i];
                int nAttrValue = tagZhaoHuanData.AddAttrList[i];
                if (-1 != nAttrType)
                {
                    nCombatPower += MyUtility.CalcCombatPowerByAdd(nAttrValue, nAttrType);
                }
            }
        }

        return (int)nCombatPower;
    }

    public override bool IsDone()
    {
        return base.IsDone();
    }
}
