/*
 * Tracks the player's total equipment strengthen level against goal rows, and computes combat
 * power from per-slot strengthen bonuses plus one resonance tier. The constructor keeps
 * eSUL_EquipLvl rows sorted with AnalyzeSortCompare. GetCurRate sums the slot levels into CurRate
 * and picks the first row whose GoalNum exceeds that sum. GetCombatPower reads CurRate to choose
 * the resonance tier, so GetCurRate must run first for the tier to match the current levels.
 */
using System.Collections.Generic;
using System;
using Shark;

/// <summary>
/// 当前装备强化等级
/// </summary>
public class AnalyzeLogicQiangHua : AnalyzeLogic
{
    public AnalyzeLogicQiangHua()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (var obj in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            var data = obj.Value;
            if (data.UseLogic == (int)eStrengthenUseLogic.eSUL_EquipLvl)
            {
                DataList.Add(data);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare compare = new AnalyzeSortCompare();
            DataList.Sort(compare);
            Name = StrDictionary.GetClientDictionaryString("#{1669030}");
            Icon = DataList[0].Icon;
        }
    }
    public override string GetCurRate()
    {
        base.GetCurRate();

        List<int> equipLvlList = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl;
        int nCount = 0;
        // Negative entries are skipped. For example, levels 3, -1 and 5 give a sum of 8.
        for (int i = 0; i < equipLvlList.Count; i++)
        {
            if (equipLvlList[i] >= 0)
            {
                nCount += equipLvlList[i];
            }
        }
        CurRate = nCount;

        int j = 0;
        // Stops at the first row whose GoalNum is above the sum. If no row is above it, the last
        // row is shown and IsFull is set.
        for (; j < DataList.Count; j++)
        {
            var data = DataList[j];

            CurStrengthenBaseData = data;

            if (data.GoalNum > nCount)
            {
                break;
            }
        }

        string result = "[43596b]";
        if (j == DataList.Count)
        {
            IsFull = true;
            CurStrengthenBaseData = DataList[j - 1];
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
            result += "  [00c200](" + nCount + "/" + CurStrengthenBaseData.GoalNum + ")";
        }
        else
        {
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
            result += "  [43596b](" + nCount + "/" + CurStrengthenBaseData.GoalNum + ")";
        }

        return result;
    }
    public override int GetCombatPower()
    {
        base.GetCombatPower();

        float curPower = 0;
        // 强化属性
        for (int i = 0; i <= (int)eEquipComponetType.Hand; i++)
        {
            // Reads slots 0 through Hand. Each positive level looks up its strengthen row by slot
            // * 1000 + level, so slot 2 at level 15 uses row 2015.
            int nLvl = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[i];
            if (nLvl > 0)
            {
                Tab_EquipSlotStrengthen tabData = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(i * 1000 + nLvl);
                // Attribute IDs of -1 mark unused entries, and every other entry adds power for
                // the value at the same index.
                for (int j = 0; j < tabData.AttrIDList.Count; j++)
                {
                    if (tabData.AttrIDList[j] != -1)
                    {
                        curPower += MyUtility.CalcCombatPowerByAdd(tabData.AttrValueList[j], tabData.AttrIDList[j]);
                    }
                }
            }
        }

        // 共鸣
        int nResonancelvl = 0;
        // Resonance rows are kept in the table's enumeration order, and the tier search below uses
        // that order as it is.
        List<Tab_EquipSlotResonance> listData = new List<Tab_EquipSlotResonance>();
        foreach (var v in DataInstance<Tab_EquipSlotResonance>.Instance.GetData())
        {
            listData.Add(v.Value);
        }

        nResonancelvl = listData.Count;
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].MinLevel > CurRate)
            {
                // The tier before the first row above the sum applies. If no row qualifies,
                // nResonancelvl is 0 and no resonance power is added; if every row qualifies,
                // the last row applies.
                nResonancelvl = i;
                break;
            }
        }

        if ((nResonancelvl - 1) >= 0)
        {
            Tab_EquipSlotResonance findData = listData[nResonancelvl - 1];
            if (null != findData)
            {
                for (int j = 0; j < findData.AttrIDList.Count; j++)
                {
                    if (findData.AttrIDList[j] != -1)
                    {
                        curPower += MyUtility.CalcCombatPowerByAdd(findData.AttrValueList[j], findData.AttrIDList[j]);
                    }
                }
            }
        }

        return (int)curPower;
    }
    public override bool IsDone()
    {
        return base.IsDone();
    }
}
