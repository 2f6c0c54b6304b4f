namespace Shark
{
    public enum EMission_Type
    {
        EMT_ChangeJob = 0,
        Daily = 1,
        EMission_Type_Daily = Daily,
        Guide = 2,
        Main = 3,
        EMission_Type_Main = Main,
        EMission_Main = Main,
        EMT_Main = Main,
        School = 4,
        EMission_Type_Branch = 5,
        EMission_Type_World = 6,
        eMT_MainMission = 7,
        eMT_Puzzle = 8,
        eMT_Round = 9,
        EMT_MainLine = 10,
    }
}
