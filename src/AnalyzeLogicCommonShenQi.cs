/*
 * Reports which artifact the player should activate next and the combat power shown for that goal.
 * The constructor gathers rows whose UseLogic is eSUL_ArtifactActivated, in table enumeration
 * order and without sorting. GetCurRate picks the first row whose artifact (ParamList[0]) is not
 * yet activated. GetCombatPower returns that row's ShowCombatPower, so it reflects the last
 * GetCurRate call.
 */
using System.Collections.Generic;
using System;
using Shark;

/// <summary>
/// 当前神器强化度
/// </summary>
public class AnalyzeLogicCommonShenQi : AnalyzeLogic
{
    public AnalyzeLogicCommonShenQi()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (var obj in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            var data = obj.Value;
            if (data.UseLogic == (int)eStrengthenUseLogic.eSUL_ArtifactActivated)
            {
                DataList.Add(data);
            }
        }

        Name = "神器";
        Icon = DataList[0].Icon;
    }
    public override string GetCurRate()
    {
        base.GetCurRate();

        int i = 0;
        // Each row is assigned before the check, so on break the current row is the first artifact
        // not yet activated.
        for (; i < DataList.Count; i++)
        {
            var data = DataList[i];

            CurStrengthenBaseData = data;

            if (!GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(data.ParamList[0]))
            {
                break;
            }
        }

        string result = "[43596b]";
        if (i == DataList.Count)
        {
            IsFull = true;
            CurStrengthenBaseData = DataList[i - 1];
            Tab_ArtifactBase arti = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(CurStrengthenBaseData.ParamList[0]);
            // If the artifact row is missing, the method returns only the starting prefix string.
            if (null != arti)
            {
                result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", arti.Name);
            }
        }
        else
        {
            Tab_ArtifactBase arti = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(CurStrengthenBaseData.ParamList[0]);
            if (null != arti)
            {
                result = StrDictionary.GetClientDictionaryString("#{" + CurStrengthenBaseData.StrDictID + "}", arti.Name);
            }
        }

        return result;
    }
    public override int GetCombatPower()
    {
        base.GetCombatPower();

        return CurStrengthenBaseData.ShowCombatPower;
    }
}
