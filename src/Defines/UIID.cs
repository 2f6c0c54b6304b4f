/// <summary>
/// Top-level UI ids; some copy UIInfo and EUIID values, and the others are fixed numbers.
/// </summary>
public enum UIID
{
    UI_Wings = UIInfo.WingPanelUI,
    UI_Escort = 564,
    UI_MountHome = 565,
    UI_God = 566,
    UI_Artifact = EUIID.UI_Artifact,
    UI_Skill = EUIID.SkillTabCtrlUI,
    New = 575,
}
