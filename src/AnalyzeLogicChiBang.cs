/*
 * Reports progress toward the wing big-level goals in the strengthen table and the combat power of
 * the current wing. The constructor keeps only rows whose UseLogic is eSUL_WingBigLevel and sorts
 * them with AnalyzeSortCompare. GetCurRate walks those rows against the player's wing big level to
 * pick the goal to show, and GetWingLvlName turns that row's level parameter into display text.
 * GetCombatPower ignores the goal rows and reads the wing table directly.
 */
using System.Collections.Generic;
using System;
using Shark;

/// <summary>
/// 当前翅膀强化度
/// </summary>
public class AnalyzeLogicChiBang : AnalyzeLogic
{
    public AnalyzeLogicChiBang()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (var obj in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            var data = obj.Value;
            if (data.UseLogic == (int)eStrengthenUseLogic.eSUL_WingBigLevel)
            {
                DataList.Add(data);
            }
        }

        // Name and Icon are set here only when at least one row matched.
        if (DataList.Count > 0)
        {
            AnalyzeSortCompare compare = new AnalyzeSortCompare();
            DataList.Sort(compare);
            Name = StrDictionary.GetClientDictionaryString("#{1669026}");
            Icon = DataList[0].Icon;
        }
    }
    public override string GetCurRate()
    {
        base.GetCurRate();

        eWingBigLevel wingBigLvl = GameManager.gameManager.PlayerDataPool.WingData.WingBigLevel;
        int i = 0;
        // Stops at the first row whose required level (ParamList[0]) is above the player's level,
        // and that row becomes the goal shown. Example: with required levels 1, 2, 3, a player at
        // level 2 stops at index 2 (level 3), while a player at level 3 runs off the end.
        for (; i < DataList.Count; i++)
        {
            var data = DataList[i];

            CurStrengthenBaseData = data;

            if (data.ParamList[0] > (int)wingBigLvl)
            {
                break;
            }
        }

        string result = "[43596b]";
        // Running off the end means every row is met, so the last row is shown and IsFull is set.
        if (i == DataList.Count)
        {
            IsFull = true;
            CurStrengthenBaseData = DataList[i - 1];
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", GetWingLvlName(CurStrengthenBaseData.ParamList[0]));
        }
        else
        {
            result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", GetWingLvlName(CurStrengthenBaseData.ParamList[0]));
        }

        return result;
    }
    public override int GetCombatPower()
    {
        base.GetCombatPower();

        float curPower = 0;
        eWingBigLevel bigLvl = GameManager.gameManager.PlayerDataPool.WingData.WingBigLevel;
        eWingSmallLevel smallLvl = GameManager.gameManager.PlayerDataPool.WingData.WingSmallLevel;
        // Uses the one wing table row for the current big and small level, adds the power of its
        // three attributes, and truncates the float total to int.
        Tab_WingBase wingData = WingData.GetWingDataByLevel(bigLvl, smallLvl);
        int nAttrValue0 = wingData.Attribute0Value;
        int nAttrValue1 = wingData.Attribute1Value;
        int nAttrValue2 = wingData.Attribute2Value;

        curPower += MyUtility.CalcCombatPowerByAdd(nAttrValue0, wingData.Attribute0ID);
        curPower += MyUtility.CalcCombatPowerByAdd(nAttrValue1, wingData.Attribute1ID);
        curPower += MyUtility.CalcCombatPowerByAdd(nAttrValue2, wingData.Attribute2ID);

        return (int)curPower;
    }
    public override bool IsDone()
    {
        return base.IsDone();
    }
    private string GetWingLvlName(int nLevel)
    {
        // Levels 0 to 5 map to fixed dictionary entries, and any other value yields an empty name.
        switch (nLevel)
        {
            case 0:
                return StrDictionary.GetClientDictionaryString("#{1669027}");
            case 1:
                return StrDictionary.GetClientDictionaryString("#{1662091}");
            case 2:
                return StrDictionary.GetClientDictionaryString("#{1662092}");
            case 3:
                return StrDictionary.GetClientDictionaryString("#{1662093}");
            case 4:
                return StrDictionary.GetClientDictionaryString("#{1662094}");
            case 5:
                return StrDictionary.GetClientDictionaryString("#{1662095}");
        }

        return string.Empty;
    }
}
