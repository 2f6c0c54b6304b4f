/// <summary>
/// Main UI anchor positions 0 to 8, with AnchorID_Root last.
/// </summary>
public enum EMainUIAchorType
{
    Top = 0,
    TopRight = 1,
    TopLeft = 2,
    Bottom = 3,
    BottomRight = 4,
    BottomLeft = 5,
    Center = 6,
    Left = 7,
    AnchorID_Root = 8,
}
