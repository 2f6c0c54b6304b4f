/// <summary>
/// UI ids nested under UIConfig; UI_Artifact copies EUIID.UI_Artifact, and the others are fixed
/// numbers.
/// </summary>
public static class UIConfig
{
    public enum UIID
    {
        UI_Equip_Select = 560,
        UI_Equip_MainInterface = 561,
        UI_Dress_Activity = 562,
        UI_GodEquip = 567,
        UI_Talisman = 568,
        UI_Artifact = EUIID.UI_Artifact,
    }
}
