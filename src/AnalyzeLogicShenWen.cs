/*
 * Counts the equipped runes that meet each goal row's quality minimum, and totals the combat power
 * of the equipped runes. The constructor keeps eSUL_Rune rows sorted with AnalyzeSortCompare.
 * GetCurRate calls GetRuneCount for each row, keeps the count in CurRate, and stops at the first
 * row whose GoalNum exceeds it. The text shown includes the goal count and the GetColorName name
 * for the row's quality. GetCombatPower reads rune attribute rows and scales each value by rune
 * level.
 */
using System.Collections.Generic;
using System;
using Shark;

/// <summary>
/// 当前神纹
/// </summary>
public class AnalyzeLogicShenWen : AnalyzeLogic
{
    public AnalyzeLogicShenWen()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (var obj in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            var data = obj.Value;
            if (data.UseLogic == (int)eStrengthenUseLogic.eSUL_Rune)
            {
                DataList.Add(data);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare compare = new AnalyzeSortCompare();
            DataList.Sort(compare);
            Name = StrDictionary.GetClientDictionaryString("#{1669032}");
            Icon = DataList[0].Icon;
        }
    }
    public override string GetCurRate()
    {
        base.GetCurRate();

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> runeList = GameManager.gameManager.PlayerDataPool.RuneData.EquipedRuneList;
        int i = 0;
        // CurRate holds the count for the row being shown, whether the loop broke or ran off the
        // end. If every row is met, the last row is shown and IsFull is set.
        for (; i < DataList.Count; i++)
        {
            var data = DataList[i];
            int nMatchCount = GetRuneCount(runeList, data);
            CurRate = nMatchCount;

            CurStrengthenBaseData = data;

            if (data.GoalNum > nMatchCount)
            {
                break;
            }
        }

        string result = "[43596b]";
        if (i == DataList.Count)
        {
            IsFull = true;
            CurStrengthenBaseData = DataList[i - 1];
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum, GetColorName(CurStrengthenBaseData.ParamList[0]));
            result += "  [00c200](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }
        else
        {
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", CurStrengthenBaseData.GoalNum, GetColorName(CurStrengthenBaseData.ParamList[0]));
            result += "  [43596b](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }

        return result;
    }
    public override int GetCombatPower()
    {
        base.GetCombatPower();
        float curPower = 0;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> runeList = GameManager.gameManager.PlayerDataPool.RuneData.EquipedRuneList;
        for (int i = 0; i < runeList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit runeData = runeList[i];
            // Runes with an Id of 0 or below are skipped, and so are Ids with no attribute row.
            if (runeData.Id > 0)
            {
                Tab_RuneAttr tabRuneData = DataInstance<Tab_RuneAttr>.Instance.GetDataById(runeData.Id);
                if (null != tabRuneData)
                {
                    for (int j = 0; j < tabRuneData.AttrIDList.Count; j++)
                    {
                        if (tabRuneData.AttrIDList[j] >= 0)
                        {
                            // The value grows linearly with level. For example, a base of 100 with
                            // an increment of 10 at level 3 gives 100 + 2 * 10 = 120, and level 1
                            // uses the base value alone. Attribute IDs below 0 are skipped.
                            curPower += MyUtility.CalcCombatPowerByAdd(
                                tabRuneData.AttrValueList[j] + (runeData.Level - 1) * tabRuneData.AttrValueIncList[j],
                                tabRuneData.AttrIDList[j]);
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
    private int GetRuneCount(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> vRuneList, Tab_StrengthenBase vData)
    {
        int nCount = 0;
        // Quality comes from the common item table by rune Id, and a rune counts when that quality
        // reaches ParamList[0]. Example: with a minimum of 4, runes of quality 4 or 5 count, but a
        // rune of quality 3 does not.
        for (int i = 0; i < vRuneList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit runeData = vRuneList[i];
            if (runeData.Id > 0)
            {
                Tab_CommonItem tabItemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(runeData.Id);
                if (null != tabItemData)
                {
                    if (tabItemData.Quality >= vData.ParamList[0])
                    {
                        nCount++;
                    }
                }                
            }
        }
        return nCount;
    }
    private string GetColorName(int nQuality)
    {
        // Qualities 1 to 6 map to dictionary names, and any other value gives an empty string.
        switch (nQuality)
        {
            case 1:
                return StrDictionary.GetClientDictionaryString("#{1672006}");
            case 2:
                return StrDictionary.GetClientDictionaryString("#{1672007}");
            case 3:
                return StrDictionary.GetClientDictionaryString("#{1672008}");
            case 4:
                return StrDictionary.GetClientDictionaryString("#{1672009}");
            case 5:
                return StrDictionary.GetClientDictionaryString("#{1672010}");
            case 6:
                return StrDictionary.GetClientDictionaryString("#{1672011}");
        }

        return string.Empty;
    }
}
