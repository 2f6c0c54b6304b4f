/*
 * Tracks progress and combat power for the player's skills whose skill-table row has IsShenTong
 * set. The constructor collects the strengthen rows whose UseLogic selects this logic. It sorts
 * them with AnalyzeSortCompare and takes the name from the string dictionary and the icon from the
 * first sorted row. GetCurRate counts the player's owned skills that pass the IsShenTong check,
 * walks the sorted rows to the first unmet goal and formats a progress string. GetCombatPower sums
 * the battle power of each such skill's current level row. Both methods read the player's skill
 * list afresh on every call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

public class AnalyzeLogicSkill : AnalyzeLogic
{
    public AnalyzeLogicSkill()
    {
        IsFull = false;

        // Rows are drawn from the whole strengthen table; if none match, Name and Icon are not
        // assigned here.
        DataList = new List<Tab_StrengthenBase>();
        foreach (var value in DataInstance<Tab_StrengthenBase>.Instance.GetData().Values)
        {
            if (value.UseLogic == (int)EStrengthenLogic.LogicType_Skill)
            {
                DataList.Add(value);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare mySortClass = new AnalyzeSortCompare();
            DataList.Sort(mySortClass);

            Name = StrDictionary.GetClientDictionaryString("#{1669033}"); 
            Icon = DataList[0].Icon;
        }
    }


    public override string GetCurRate()
    {
        base.GetCurRate();

        string strColor = "[43596b]";
        
        List<Tab_SkillEx> tabSkillList = new List<Tab_SkillEx>();
        OwnSkillData[] ownSkillData = GameManager.gameManager.PlayerDataPool.OwnSkillInfo;
        for (int i = 0; i < ownSkillData.Length; ++i)
        {
            Tab_SkillEx tabSkillTemp = DataInstance<Tab_SkillEx>.Instance.GetDataById(ownSkillData[i].SkillId);
            if(tabSkillTemp == null)
            {
                continue;
            }

            if (tabSkillTemp.IsShenTong)
            {
                tabSkillList.Add(tabSkillTemp);
            }
        }

        int nCurNum = tabSkillList.Count;

        // The count is the number of owned skills whose table row exists and passes the IsShenTong
        // check; skill ids with no table row are skipped.
        CurRate = nCurNum;
        
        // nIndex ends as the number of leading rows already met. Example with goals 1, 3, 5 and a
        // count of 3: the first two rows pass and the walk stops on the third.
        // CurStrengthenBaseData is then that row, and the text shows (3/5).
        int nIndex = 0;
        for (int i = 0; i < DataList.Count; ++i)
        {
            Tab_StrengthenBase pietyData = DataList[i];
            CurStrengthenBaseData = pietyData;

            if (pietyData.GoalNum > nCurNum)
            {
                break;
            }

            nIndex++;
        }


        // When every row is met, for example a count of 6 with the goals above, the last row
        // becomes current, IsFull is set and the progress takes a different color tag.
        if (nIndex == DataList.Count)
        {
            IsFull = true;

            CurStrengthenBaseData = DataList[nIndex - 1];

            string strDes = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
            strDes = strDes + "  [00c200](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
            return strDes;
        }
        else
        {
            string strDes = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
            strDes = strDes + "  [43596b](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
            return strDes;
        }

    }


    public override int GetCombatPower()
    {
        base.GetCombatPower();

        float nCombatPower = 0;

        List<OwnSkillData> tabSkillList = new List<OwnSkillData>();
        OwnSkillData[] ownSkillData = GameManager.gameManager.PlayerDataPool.OwnSkillInfo;
        for (int i = 0; i < ownSkillData.Length; ++i)
        {
            Tab_SkillEx tabSkillTemp = DataInstance<Tab_SkillEx>.Instance.GetDataById(ownSkillData[i].SkillId);
            if (tabSkillTemp == null)
            {
                continue;
            }
            if (tabSkillTemp.IsShenTong)
            {
                tabSkillList.Add(ownSkillData[i]);
            }
        }

        for (int i = 0; i < tabSkillList.Count; ++i)
        {
            OwnSkillData pSkillNode = tabSkillList[i];
            if (pSkillNode.SkillId != -1)
            {
                Tab_SkillEx tabSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(pSkillNode.SkillId);
                if (tabSkillEx != null)
                {
                    Tab_SkillLevel tagSkillLevelData = null;
                    // Ids ending in 0 take their level rows from the skill base's LevelUpID, and
                    // others from the TheurgyUpID. The row id is that start plus the skill level,
                    // so a start of 5000 at level 3 reads row 5003.
                    if(pSkillNode.SkillId % 10 == 0)
                    {
                        Tab_SkillBase pSkillBase = DataInstance<Tab_SkillBase>.Instance.GetDataById(tabSkillEx.BaseId);
                        tagSkillLevelData = DataInstance<Tab_SkillLevel>.Instance.GetDataById(pSkillBase.LevelUpID + pSkillNode.SkillLevel);
                    }
                    else
                    {
                        tagSkillLevelData = DataInstance<Tab_SkillLevel>.Instance.GetDataById(tabSkillEx.TheurgyUpID + pSkillNode.SkillLevel);
                    }

                    // A skill with no level row adds nothing.
                    if (tagSkillLevelData == null)
                    {
                        continue;
                    }

                    nCombatPower += tagSkillLevelData.BattlePower;
                }
            }
        }


        // The float total is truncated to int.
        return (int)nCombatPower;
    }
}
