/*
 * Shows whether one fixed artifact is activated, using strengthen row 1301, whose GoalNum is that
 * artifact's ID. If the artifact row is missing, GetCurRate returns an empty string. Otherwise it
 * shows (1/1) and sets IsFull once the artifact is activated, or (0/1) before that. GetCombatPower
 * always returns the row's ShowCombatPower, without checking activation.
 */
using Shark;

/// <summary>
/// 当前神弓广寒
/// </summary>
public class AnalyzeLogicShenQi1 : AnalyzeLogic
{
    public AnalyzeLogicShenQi1()
    {
        IsFull = false;
        CurStrengthenBaseData = DataInstance<Tab_StrengthenBase>.Instance.GetDataById(1301);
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

        // GoalNum serves as the artifact ID here, just as it does in the lookup above.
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
