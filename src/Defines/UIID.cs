public enum UIID
{
    UI_Wings = 563,
    UI_Escort = 564,
    UI_MountHome = 565,
    UI_God = 566,
    UI_Artifact = 569,
    UI_Skill = 570,
    New = 575,
}
