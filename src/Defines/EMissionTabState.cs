public enum EMissionTabState
{
    Table_Invaild = 0,
    Table_Main = 1,
    Table_Branch = 2,
    Table_Daily = 3,
    Table_Guild = 4,
}
