/*
 * Eight confirm kinds numbered 0 to 7, with the need-confirm vitality variant last at 7.
 */
namespace Shark
{
    public enum GCConfirmType
    {
        eGCT_Limit = 0,
        eGCT_VitalityUse = 1,
        eGCT_AutoFindPos = 2,
        eGCT_ShowAcceptRoundMission = 3,
        eGCT_ShowPlatformActivityTime = 4,
        eGCT_EnterCopyScene = 5,
        eGCT_EnterCopySceneSingle = 6,
        eGCT_VitalityUse_NeedConfirm = 7,
    }
}
