/// <summary>
/// Indexes seven star soul panel buttons, 0 through 6 in order.
/// </summary>
public enum EStarSoulButtons
{
    GS_SHOW_NOWAPPEAR_BTN = 0,
    GS_DESC_BTN = 1,
    GS_LEFT_BTN = 2,
    GS_RIGHT_BTN = 3,
    GS_LEVELUP_BTN = 4,
    GS_DESCPANEL_CLOSE_BTN = 5,
    GS_CLOSE_BTN = 6,
}
