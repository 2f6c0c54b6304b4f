/*
 * Builds the entry for rows whose UseLogic is 14 and measures progress by the third value of the
 * player's GodEngineryLvl list. GetCurRate picks the first sorted row whose GoalNum is above that
 * level and formats its text; GetCombatPower sums attribute power over every non-zero level in the
 * list.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class AnalyzeLogicBaoJiSB : AnalyzeLogic
{
    public AnalyzeLogicBaoJiSB()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (KeyValuePair<int, Tab_StrengthenBase> pair in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            Tab_StrengthenBase strengthenBase = pair.Value;
            if (strengthenBase.UseLogic == 14)
            {
                DataList.Add(strengthenBase);
            }
        }

        // GetCurRate stops at the first row whose GoalNum exceeds the level, so it relies on this
        // ascending ID order; the first row supplies the icon.
        if (DataList.Count > 0)
        {
            AnalyzeSortCompare sortCompare = new AnalyzeSortCompare();
            DataList.Sort(sortCompare);
            Name = StrDictionary.GetClientDictionaryString("#{1669023}");
            Icon = DataList[0].Icon;
        }
    }

    public override string GetCurRate()
    {
        base.GetCurRate();
        List<int> data = GameManager.gameManager.PlayerDataPool.GodEngineryLvl;
        // A level of 0 skips the walk and returns fixed text with a 0/1 count, pointing
        // CurStrengthenBaseData at the first row.
        if (0 == data[2])
        {
            string result = "[43596b]";
            string str = StrDictionary.GetClientDictionaryString("#{110017}", StrDictionary.GetClientDictionaryString("#{1669024}"));
            result += str;
            result += "  [43596b](0/1)";
            CurStrengthenBaseData = DataList[0];
            return result;
        }

        // CurStrengthenBaseData ends on the first GoalNum above the level. E.g. goals 5, 10, 20
        // with level 12 stop on the 20 row with index_ 2; level 25 passes all three, so index_
        // equals Count.
        int index_ = 0;
        for (int i = 0; i < DataList.Count; i++)
        {
            Tab_StrengthenBase strengthenData = DataList[i];
            CurStrengthenBaseData = strengthenData;
            if (strengthenData.GoalNum > data[2])
            {
                break;
            }

            ++index_;
        }

        var color = "[43596b]";
        if (index_ == DataList.Count)
        {
            // All goals are met, so the last row is kept; IsFull is set to false only in the
            // constructor.
            IsFull = true;
            CurStrengthenBaseData = DataList[index_ - 1];
            color = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
        }
        else
        {
            color = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
        }

        return color;
    }

    public override int GetCombatPower()
    {
        base.GetCombatPower();
        float combatPower = 0.0f;
        List<int> data = GameManager.gameManager.PlayerDataPool.GodEngineryLvl;
        for (int i = 0; i < data.Count; i++)
        {
            int level = data[i];
            if (level > 0)
            {
                // The row ID packs slot and level: slot index 2 at level 7 gives 3 * 10000 + 7 =
                // 30007. Missing rows are skipped.
                int id = (i + 1) * 10000 + level;
                Tab_GodWeaponLevel levelInfo = DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById(id);
                if (levelInfo == null)
                {
                    continue;
                }

                // AttrValueList is read at the same index as AttrIDList; entries whose ID is -1
                // are skipped.
                for (int j = 0; j < levelInfo.AttrIDList.Count; ++j)
                {
                    int soulAttrID = levelInfo.AttrIDList[j];
                    int soulAttrValue = levelInfo.AttrValueList[j];
                    if (soulAttrID != -1)
                    {
                        combatPower += MyUtility.CalcCombatPowerByAdd(soulAttrValue, soulAttrID);
                    }
                }
            }
        }

        // Power accumulates as a float and is truncated, not rounded, on return.
        return (int)combatPower;
    }

    public override bool IsDone()
    {
        return base.IsDone();
    }
}
