/*
 * Sorts MissionUnit entries through a chain of rules; each later rule decides only when the
 * earlier ones leave the pair tied. Units with more branch entries come first. Then come advance
 * missions, then main missions without a level limit. Next are prentice stronghand tasks, then
 * units that are not level-limited, then the more recently dirtied unit, then the lower type rank,
 * the higher State and the lower MissionId. Table rows come from Tab_MissionBase, and level-limit
 * checks come from GameManager's MissionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Shark
{
    public class MissionItemCompare : IComparer<MissionUnit>
    {
        public int Compare(MissionUnit vUnitX, MissionUnit vUnitY)
        {
            // Branch count decides first: X with 3 entries and Y with 1 gives 1 - 3 = -2, so X
            // sorts earlier.
            if (vUnitX.BranchList.Count != vUnitY.BranchList.Count)
            {
                return vUnitY.BranchList.Count - vUnitX.BranchList.Count;
            }

            Tab_MissionBase missionX = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnitX.MissionId);
            Tab_MissionBase missionY = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnitY.MissionId);
            // If either id has no table row, the pair compares equal and the type rules below are
            // never reached.
            if (missionX == null || missionY == null)
            {
                return 0;
            }

            if (missionX.Id == missionY.Id)
            {
                return 0;
            }

            // Advance missions come before everything else; two advance missions fall through
            // to the rules below.
            if (missionX.MissionType == (int)MissionType.MissionType_Advance && missionY.MissionType != (int)MissionType.MissionType_Advance) { return -1; }
            if (missionY.MissionType == (int)MissionType.MissionType_Advance && missionX.MissionType != (int)MissionType.MissionType_Advance) { return 1; }

            // When both are main missions, the level-limited one goes last, and equal limit states
            // fall through. A main mission against any non-advance mission returns at once: it
            // goes first unless it is level-limited, in which case it goes after.
            if (missionX.MissionType == (int)MissionType.MissionType_MainWay && missionY.MissionType == (int)MissionType.MissionType_MainWay)
            {
                bool limitX = GameManager.gameManager.MissionManager.IsLevelLimitMainMission(vUnitX);
                if (limitX != GameManager.gameManager.MissionManager.IsLevelLimitMainMission(vUnitY)) { return limitX ? 1 : -1; }
            }
            else if (missionX.MissionType == (int)MissionType.MissionType_MainWay)
            {
                if (GameManager.gameManager.MissionManager.IsLevelLimitMainMission(vUnitX)) { return 1; }
                return -1;
            }
            else if (missionY.MissionType == (int)MissionType.MissionType_MainWay)
            {
                if (GameManager.gameManager.MissionManager.IsLevelLimitMainMission(vUnitY)) { return -1; }
                return 1;
            }

            // A prentice task is a stronghand task whose SubId is the prentice id; it sorts ahead
            // of any unit that is not one.
            bool prenticeX = missionX.MissionType == (int)MissionType.MissionType_StronghandTask && missionX.SubId == (int)StronghanTaskSubID.PrentiesTask_ID;
            bool prenticeY = missionY.MissionType == (int)MissionType.MissionType_StronghandTask && missionY.SubId == (int)StronghanTaskSubID.PrentiesTask_ID;
            if (prenticeX && !prenticeY) { return -1; }
            if (prenticeY && !prenticeX) { return 1; }

            // When both units are level-limited, the later GetTime wins only if the two times
            // differ by more than 500. For example, 2000 against 1200 puts X first. Within 500,
            // the check below repeats the same test, which also fails, so type rank decides.
            if (GameManager.gameManager.MissionManager.IsLevelLimitMission(vUnitX) && GameManager.gameManager.MissionManager.IsLevelLimitMission(vUnitY))
            {
                if (Mathf.Abs(vUnitX.GetTime() - vUnitY.GetTime()) > 500)
                {
                    if (vUnitX.GetTime() > vUnitY.GetTime()) { return -1; }
                    return 1;
                }
            }
            else
            {
                // Exactly one is level-limited here, and that one goes last.
                if (GameManager.gameManager.MissionManager.IsLevelLimitMission(vUnitX)) { return 1; }
                if (GameManager.gameManager.MissionManager.IsLevelLimitMission(vUnitY)) { return -1; }
            }

            // The same recency rule applies to units where neither is level-limited; a unit never
            // passed to SetDirty has time 0.
            if (Mathf.Abs(vUnitX.GetTime() - vUnitY.GetTime()) > 500)
            {
                if (vUnitX.GetTime() > vUnitY.GetTime()) { return -1; }
                return 1;
            }

            // Lower type rank sorts first here, the opposite direction from
            // CompleteMissionItemCompare.
            int typeSortX = MissionManager.GetMissionTypeSort(missionX.MissionType);
            int typeSortY = MissionManager.GetMissionTypeSort(missionY.MissionType);
            if (typeSortX == typeSortY)
            {
                // With equal rank, higher State goes first: states 2 and 1 give 1 - 2 = -1, so X
                // leads. With equal state, the lower MissionId leads.
                if (vUnitX.State == vUnitY.State)
                {
                    return vUnitX.MissionId - vUnitY.MissionId;
                }

                return vUnitY.State - vUnitX.State;
            }

            return typeSortX - typeSortY;
        }
    }
}
