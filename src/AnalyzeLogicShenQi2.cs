/*
 * Shows whether one fixed artifact is activated, using strengthen row 1501, whose GoalNum is that
 * artifact's ID. GetCurRate gives an empty string when no artifact row exists for that ID.
 * Otherwise it shows (1/1) and sets IsFull when the artifact is activated, or (0/1) when it is
 * not. GetCombatPower returns the row's ShowCombatPower regardless of activation.
 */
using Shark;

/// <summary>
/// 战车
/// </summary>
public class AnalyzeLogicShenQi2 : AnalyzeLogic
{
    public AnalyzeLogicShenQi2()
    {
        IsFull = false;
        CurStrengthenBaseData = DataInstance<Tab_StrengthenBase>.Instance.GetDataById(1501);
        Name = StrDictionary.GetClientDictionaryString("#{1669028}");
        Icon = CurStrengthenBaseData.Icon;
    }
    public override string GetCurRate()
    {
        base.GetCurRate();

        Tab_ArtifactBase arti0 = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(CurStrengthenBaseData.GoalNum);
        if (null == arti0)
        {
            return string.Empty;
        }

        // The same GoalNum value drives both the artifact lookup and this activation check.
        bool bActivated = GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(CurStrengthenBaseData.GoalNum);

        string result = "[43596b]";
        if (bActivated)
        {
            IsFull = true;
            string str = StrDictionary.GetClientDictionaryString("#{110012}", "[1851a6]" + arti0.Name + "[43596b]");
            result += str;
            result += "  [00c200](1/1)";
        }
        else
        {
            string str = StrDictionary.GetClientDictionaryString("#{110012}", "[1851a6]" + arti0.Name + "[43596b]");
            result += str;
            result += "  [43596b](0/1)";
        }

        return result;
    }
    public override int GetCombatPower()
    {
        base.GetCombatPower();

        return CurStrengthenBaseData.ShowCombatPower;
    }
}
