/*
 * Handles the reply to a PvP enrollment, and only Result 0 has any effect. It closes the prepare
 * panel, enables the PvP entry button and stores the PvP type. It also writes the activity base id
 * for that type into the static PVP_ACTIVITY_BASE_ID. The match reply handler later reads that
 * value to check the target scene.
 */
using Shark;
using Lidgren.Network;
using DataCenter;

internal class GC_PvpEnroll_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_PvpEnroll_Ret data = msg as GC_DispatchEventList.GC_PvpEnroll_Ret;
        if (data == null)
        {
            return;
        }

        if (data.Result == 0)
        {
            UIManager.CloseUI(UIInfo.PvPContestPreparePanel);
            GameManager.gameManager.PlayerDataPool.PvPContestData.IsShowPvpEntryBtn = true;

            // A PvpType of 0 leaves the stored type unchanged, but the switch below still sees the
            // raw value.
            if (data.PvpType != 0)
            {
                GameManager.gameManager.PlayerDataPool.PvPContestData.PvpType = (EPvpType)data.PvpType;
            }

            switch ((EPvpType)data.PvpType)
            {
                case EPvpType.EPT_PvpDayRank:
                    PvPContestData.PVP_ACTIVITY_BASE_ID = PvPContestData.ACTIVE_RANK_DAY_BASE_ID;
                    break;
                case EPvpType.EPT_PvpWeekRank:
                    PvPContestData.PVP_ACTIVITY_BASE_ID = PvPContestData.ACTIVE_RANK_WEEK_BASE_ID;
                    break;
                case EPvpType.EPT_PvpSeasonRank:
                    PvPContestData.PVP_ACTIVITY_BASE_ID = PvPContestData.ACTIVE_RANK_SEASON_BASE_ID;
                    break;
                // A type with no mapping keeps the previous base id, and the error log reports
                // that id along with the type.
                default:
                    UnityEngine.Debug.LogError("active base id =" + PvPContestData.PVP_ACTIVITY_BASE_ID + " pvpType=" + data.PvpType);
                    break;
            }

            if (UIManager.GetUIByUIInfo(UIInfo.OthersActivitiesPanel) != null)
            {
                UIManager.CloseUI(UIInfo.OthersActivitiesPanel);
            }

            // The contest panel opens only outside the contest waiting scene.
            if (GameManager.gameManager.RunningScene != (int)ESceneID.Esid_PvP_Contest_Wait)
            {
                UIManager.ShowUI(UIInfo.PvPContestPanel);
            }
        }
    }
}
