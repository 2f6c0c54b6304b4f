/*
 * Shows whether one fixed artifact is activated, using strengthen row 1201, whose GoalNum is that
 * artifact's ID. GetCurRate returns an empty string when the artifact row is missing. Otherwise it
 * shows (1/1) and sets IsFull when the artifact is activated, and shows (0/1) when it is not.
 * GetCombatPower returns the row's ShowCombatPower whether or not the artifact is activated.
 */
using Shark;

/// <summary>
/// 当前星魂之翼
/// </summary>
public class AnalyzeLogicShenQi0 : AnalyzeLogic
{
    public AnalyzeLogicShenQi0()
    {
        IsFull = false;
        CurStrengthenBaseData = DataInstance<Tab_StrengthenBase>.Instance.GetDataById(1201);        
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

        // GoalNum is used as the artifact ID both in the lookup above and in this activation
        // check.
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
