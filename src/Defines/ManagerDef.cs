/*
 * UI ids with explicit values; PlayerDetailShow, at 67, is listed after 604 and 605.
 */
namespace ManagerDef
{
    public enum ENUM_UI
    {
        UI_TEAM_RIGHT_PANEL = 604,
        GuildMemberEdit = 605,
        PlayerDetailShow = 67,
    }
}
