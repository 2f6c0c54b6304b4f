/*
 * Builds the entry for rows whose UseLogic is 10 and measures progress by the summed levels of
 * every gem inlaid in the player's equipment. GetCurRate stores that sum in CurRate and picks the
 * first sorted row whose GoalNum exceeds it; GetCombatPower sums the attribute power of the same
 * gems.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class AnalyzeLogicBaoShi : AnalyzeLogic
{
    public AnalyzeLogicBaoShi()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (KeyValuePair<int, Tab_StrengthenBase> pair in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            Tab_StrengthenBase strengthenBase = pair.Value;
            if (strengthenBase.UseLogic == 10)
            {
                DataList.Add(strengthenBase);
            }
        }

        // Rows are sorted by ID before GetCurRate walks them, and the walk stops at the first
        // GoalNum above the rate; the first row gives the icon.
        if (DataList.Count > 0)
        {
            AnalyzeSortCompare sortCompare = new AnalyzeSortCompare();
            DataList.Sort(sortCompare);
            Name = StrDictionary.GetClientDictionaryString("#{1669025}");
            Icon = DataList[0].Icon;
        }
    }

    public override string GetCurRate()
    {
        base.GetCurRate();
        int rate = 0;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit> data =
            GameManager.gameManager.PlayerDataPool.InlayData.m_Data;
        // Only slots holding a positive ID count, and IDs without a Tab_DiamondBase row add
        // nothing. E.g. gems of level 3, 4 and 5 give rate 12.
        for (int i = 0; i < data.Count; ++i)
        {
            List<int> slotArray = data[i].SlotArray;
            for (int j = 0; j < slotArray.Count; ++j)
            {
                if (slotArray[j] > 0)
                {
                    Tab_DiamondBase diamondData = DataInstance<Tab_DiamondBase>.Instance.GetDataById(slotArray[j]);
                    if (diamondData != null)
                    {
                        rate += diamondData.DiamondLevel;
                    }
                }
            }
        }

        CurRate = rate;
        // With goals 10 and 20 and rate 12, the walk stops on the 20 row with index_ 1; rate 25
        // passes both, so index_ equals Count.
        int index_ = 0;
        for (int i = 0; i < DataList.Count; i++)
        {
            Tab_StrengthenBase strengthenData = DataList[i];
            CurStrengthenBaseData = strengthenData;
            if (strengthenData.GoalNum > rate)
            {
                break;
            }

            ++index_;
        }

        var color = "[43596b]";
        // The full case keeps the last row, so the count can read above the goal, e.g. (25/20);
        // only the prefix before the count differs between the two branches.
        if (index_ == DataList.Count)
        {
            IsFull = true;
            CurStrengthenBaseData = DataList[index_ - 1];
            color = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}",
                CurStrengthenBaseData.GoalNum);
            color += "  [00c200](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }
        else
        {
            color = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}",
                CurStrengthenBaseData.GoalNum);
            color += "  [43596b](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }

        return color;
    }

    public override int GetCombatPower()
    {
        base.GetCombatPower();
        float combatPower = 0.0f;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit> data =
            GameManager.gameManager.PlayerDataPool.InlayData.m_Data;
        for (int i = 0; i < data.Count; ++i)
        {
            List<int> slotArray = data[i].SlotArray;
            for (int j = 0; j < slotArray.Count; ++j)
            {
                // Uses the same slot filter as GetCurRate; each gem's attribute entries with ID -1
                // are skipped, and the rest add combat power from their value and ID.
                if (slotArray[j] > 0)
                {
                    Tab_DiamondBase diamondData = DataInstance<Tab_DiamondBase>.Instance.GetDataById(slotArray[j]);
                    if (diamondData != null)
                    {
                        for (int iAttr = 0; iAttr < diamondData.AttributeIDList.Count; ++iAttr)
                        {
                            if (diamondData.AttributeIDList[iAttr] != -1)
                            {
                                combatPower += MyUtility.CalcCombatPowerByAdd(diamondData.AttributeValueList[iAttr],
                                    diamondData.AttributeIDList[iAttr]);
                            }
                        }
                    }
                }
            }
        }

        // Truncated to int after the float sum.
        return (int)combatPower;
    }

    public override bool IsDone()
    {
        return base.IsDone();
    }
}
