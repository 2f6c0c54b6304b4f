/*
 * Tracks the level of one god-weapon entry against goal rows, and sums combat power over every
 * god-weapon level. The constructor keeps eSUL_GodEngineryLvl rows sorted with AnalyzeSortCompare.
 * GetCurRate reads only the entry at index eEngineryType.Artifact - 1 of GodEngineryLvl, while
 * GetCombatPower walks every entry of that list.
 */
using System.Collections.Generic;
using System;
using Shark;

/// <summary>
/// 当前神兵等级
/// </summary>
public class AnalyzeLogicShenBing : AnalyzeLogic
{
    public AnalyzeLogicShenBing()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (var obj in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            var data = obj.Value;
            if (data.UseLogic == (int)eStrengthenUseLogic.eSUL_GodEngineryLvl)
            {
                DataList.Add(data);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare compare = new AnalyzeSortCompare();
            DataList.Sort(compare);
            Name = StrDictionary.GetClientDictionaryString("#{1669023}");
            Icon = DataList[0].Icon;
        }
    }
    public override string GetCurRate()
    {
        base.GetCurRate();

        List<int> engineryLvlList = GameManager.gameManager.PlayerDataPool.GodEngineryLvl;
        
        // 未解锁神兵
        if (engineryLvlList[(int)eEngineryType.Artifact - 1] == 0)
        {
            // A level of 0 returns early: the first row becomes the current goal, progress is
            // fixed at (0/1), and IsFull is left untouched.
            string result0 = "[43596b]";
            string str = StrDictionary.GetClientDictionaryString("#{110017}", StrDictionary.GetClientDictionaryString("#{1669031}"));
            result0 += str;
            result0 += "  [43596b](0/1)";
            CurStrengthenBaseData = DataList[0];
            return result0;
        }
               
        int i = 0;
        // Stops at the first row whose GoalNum exceeds the level. Running off the end shows the
        // last row and sets IsFull.
        for (; i < DataList.Count; i++)
        {
            var data = DataList[i];

            CurStrengthenBaseData = data;

            if (data.GoalNum > engineryLvlList[(int)eEngineryType.Artifact - 1])
            {                
                break;
            }
        }

        string result = "[43596b]";
        if (i == DataList.Count)
        {
            IsFull = true;
            CurStrengthenBaseData = DataList[i - 1];
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
            result += "  [00c200](" + engineryLvlList[(int)eEngineryType.Artifact - 1] + "/" + CurStrengthenBaseData.GoalNum + ")";
        }
        else
        {
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum);
            result += "  [43596b](" + engineryLvlList[(int)eEngineryType.Artifact - 1] + "/" + CurStrengthenBaseData.GoalNum + ")";
        }

        return result;
    }
    public override int GetCombatPower()
    {
        base.GetCombatPower();

        float curPower = 0;
        List<int> engineryLvlList = GameManager.gameManager.PlayerDataPool.GodEngineryLvl;
        // Entries at level 0 or below add nothing.
        for (int i = 0; i < engineryLvlList.Count; i++)
        {
            int nCurLvl = engineryLvlList[i];
            if (nCurLvl > 0)
            {
                // The key is (index + 1) * 10000 + level. For example, index 0 at level 7 gives
                // 10007, and index 2 at level 12 gives 30012.
                int nKeyId = (i + 1) * 10000 + nCurLvl;
                Tab_GodWeaponLevel tabData = DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById(nKeyId);
                // A missing level row adds nothing, and attribute IDs of -1 inside a row are
                // skipped.
                if (null != tabData)
                {
                    for (int j = 0; j < tabData.AttrIDList.Count; j++)
                    {
                        int nAttrId = tabData.AttrIDList[j];
                        int nAttrValue = tabData.AttrValueList[j];
                        if (nAttrId != -1)
                        {
                              curPower += MyUtility.CalcCombatPowerByAdd(nAttrValue, nAttrId);
                        }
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
