/// <summary>
/// Mission tab states; Table_Invaild at -1 sits below the tabs numbered 0 to 3.
/// </summary>
public enum EMissionTabState
{
    Table_Invaild = -1,
    Table_Main = 0,
    Table_Branch = 1,
    Table_Daily = 2,
    Table_Guild = 3,
}
