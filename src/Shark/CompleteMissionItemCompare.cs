/*
 * Orders MissionUnit entries by the rank MissionManager.GetMissionTypeSort gives each mission's
 * type, higher rank first; if either mission id has no Tab_MissionBase row, the pair compares
 * equal.
 */
using System.Collections.Generic;

namespace Shark
{
    public class CompleteMissionItemCompare : IComparer<MissionUnit>
    {
        public int Compare(MissionUnit x, MissionUnit y)
        {
            Tab_MissionBase missionX = DataInstance<Tab_MissionBase>.Instance.GetDataById(x.MissionId);
            Tab_MissionBase missionY = DataInstance<Tab_MissionBase>.Instance.GetDataById(y.MissionId);
            if (missionX == null || missionY == null)
            {
                return 0;
            }

            int sortX = MissionManager.GetMissionTypeSort(missionX.MissionType);
            int sortY = MissionManager.GetMissionTypeSort(missionY.MissionType);
            // Subtracting X from Y puts higher ranks first: ranks 3 for X and 1 for Y give 1 - 3 =
            // -2, so X sorts ahead.
            return sortY - sortX;
        }
    }
}
