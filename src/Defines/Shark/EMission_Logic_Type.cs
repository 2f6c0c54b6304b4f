/*
 * Ten mission logic kinds take the consecutive values 0 to 9, so casting any int in that range
 * gives a named member.
 */
namespace Shark
{
    public enum EMission_Logic_Type
    {
        EMLT_EnterArea = 0,
        EMLT_CollectItem = 1,
        EMLT_ScriptMission = 2,
        EMLT_KillMonster = 3,
        EMLT_GetItemByLootID = 4,
        EMLT_CopyMission = 5,
        EMLT_EnterCopyScene = 6,
        EMLT_TalkToNpc = 7,
        EMLT_UseItem = 8,
        EMLT_Guide = 9,
    }
}
