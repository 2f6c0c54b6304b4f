namespace Shark
{
    public enum EMission_Type
    {
        // Tab_MissionBase.MissionType 0 is the main line: the tracker's main item and the
        // completed-mission click read it so.
        Main = 0,
        EMission_Type_Main = Main,
        EMission_Main = Main,
        EMT_Main = Main,
        Daily = 1,
        EMission_Type_Daily = Daily,
        Guide = 2,
        EMT_ChangeJob = 3,
        School = 4,
        EMission_Type_Branch = 5,
        EMission_Type_World = 6,
        eMT_MainMission = 7,
        eMT_Puzzle = 8,
        eMT_Round = 9,
        EMT_MainLine = 10,
    }
}
