/*
 * Tracks progress and combat power from PlayerDataPool.EquipXiLianAttrAndValue, a list of packed
 * integers. GetCurRate counts the positive entries and walks the sorted strengthen rows by goal.
 * GetCombatPower unpacks each positive entry into an attribute type and a value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

public class AnalyzeLogicXiLian : AnalyzeLogic
{
    public AnalyzeLogicXiLian()
    {
        IsFull = false;

        DataList = new List<Tab_StrengthenBase>();
        foreach (var value in DataInstance<Tab_StrengthenBase>.Instance.GetData().Values)
        {
            if (value.UseLogic == (int)EStrengthenLogic.LogicType_XiLian)
            {
                DataList.Add(value);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare mySortClass = new AnalyzeSortCompare();
            DataList.Sort(mySortClass);

            Name = StrDictionary.GetClientDictionaryString("#{1669041}");
            Icon = DataList[0].Icon;
        }
    }


    public override string GetCurRate()
    {
        base.GetCurRate();

        List<int> tmpList = GameManager.gameManager.PlayerDataPool.EquipXiLianAttrAndValue;
        int nCurRate = 0;
        for (int i = 0; i < tmpList.Count; ++i)
        {
            if(tmpList[i] > 0)
            {
                nCurRate++;
            }
        }

        // Example: entries [0, 1234, -5, 5678] count 2. With goals 1 and 3, the walk stops on goal
        // 3 and shows (2/3).
        CurRate = nCurRate;

        int nIndex = 0;
        for (int i = 0; i < DataList.Count; ++i)
        {
            Tab_StrengthenBase pietyData = DataList[i];
            CurStrengthenBaseData = pietyData;

            if (pietyData.GoalNum > nCurRate)
            {
                break;
            }

            nIndex++;
        }


        string strColor = "[43596b]";
        // When every goal is met, the last row is shown, IsFull is set and the progress takes a
        // different color tag.
        if (nIndex == DataList.Count)
        {
            IsFull = true;

            CurStrengthenBaseData = DataList[nIndex - 1];

            string strName = StrDictionary.GetClientDictionaryString("#{110002}", "[1851a6]" + CurStrengthenBaseData.GoalNum + "[43596b]");
            strColor += strName;

            strColor = strColor + "  [00c200](" + nCurRate + "/" + CurStrengthenBaseData.GoalNum + ")";

        }
        else
        {
            string strName = StrDictionary.GetClientDictionaryString("#{110002}", "[1851a6]" + CurStrengthenBaseData.GoalNum + "[43596b]");
            strColor += strName;

            strColor = strColor + "  [43596b](" + nCurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }

        return strColor;
    }

    public override int GetCombatPower()
    {
        base.GetCombatPower();

        
        float nCombatPower = 0;

        List<int> tmpList = GameManager.gameManager.PlayerDataPool.EquipXiLianAttrAndValue;
        //洗练加的属性
        for (int i = 0; i < tmpList.Count; ++i)
        {
            if (tmpList[i] <= 0)
            {
                continue;
            }

            // Example: for 123456 the type is 123456 % 1000 / 10 = 45 and the value is 123456 / 10
            // = 12345. The next line divides that by 100 again to give 123, and every division
            // truncates.
            int nAttrType = tmpList[i] % 1000 / 10;
            int nAttrValue = tmpList[i] / 10;
            nCombatPower += MyUtility.CalcCombatPowerByAdd(nAttrValue / 100, nAttrType);
        }


        return (int)nCombatPower;
    }

    public override bool IsDone()
    {
        return base.IsDone();
    }
}
