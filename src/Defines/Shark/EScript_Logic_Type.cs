/*
 * Ten script logic kinds numbered 0 to 9, where Logic_Dart_1 is 0 and Logic_Dart_0 is 1, the
 * reverse of their suffixes.
 */
namespace Shark
{
    public enum EScript_Logic_Type
    {
        Logic_Dart_1 = 0,
        Logic_Dart_0 = 1,
        ESLT_FindMonster = 2,
        ESLT_FindNPC = 3,
        ESLT_SubmitItem = 4,
        ESLT_CollectitemInTimesLimit = 5,
        ESLT_BackToBase = 6,
        ESLT_GetTributes = 7,
        ESLT_GetMesgAndCollect = 8,
        ESLT_GoToTarget = 9,
    }
}
