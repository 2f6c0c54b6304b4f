/*
 * Orders missions for display. Explicit sort indices win when both sides have one. Otherwise,
 * among missions in the same state, main missions come first, and among missions in different
 * states, finished ones come first. State and type are looked up through GameManager's
 * MissionManager.
 */
using System.Collections.Generic;
using Shark;

namespace Games.Mission
{
    public class MissionPriority
    {
        public int MissionID;
        public int SortIndex;

        public MissionPriority()
        {
            MissionID = -1;
            SortIndex = -1;
        }

        public MissionPriority(int missionid)
        {
            MissionID = missionid;
            SortIndex = -1;
        }
    }

    public class MissionPriorityCompare : IComparer<MissionPriority>
    {
        public int Compare(MissionPriority left, MissionPriority right)
        {
            // Any null argument, even two nulls, compares as less.
            if (left == null || right == null)
            {
                return -1;
            }
            // Sorts in ascending order of index. If only one side has an index, the comparison
            // falls through to the state rules.
            if (left.SortIndex != -1 && right.SortIndex != -1)
            {
                if (left.SortIndex < right.SortIndex)
                {
                    return -1;
                }
                else if (left.SortIndex > right.SortIndex)
                {
                    return 1;
                }

                return 0;
            }

            int leftState = (int)GameManager.gameManager.MissionManager.GetMissionState(left.MissionID);
            int rightState = (int)GameManager.gameManager.MissionManager.GetMissionState(right.MissionID);
            int leftType = GameManager.gameManager.MissionManager.GetMissionType(left.MissionID);
            int rightType = GameManager.gameManager.MissionManager.GetMissionType(right.MissionID);

            // Equal states are broken only by the main-mission type, and two main missions or two
            // other missions compare as equal.
            if (leftState == rightState)
            {
                if (leftType == (int)EMissionType.EMT_MainMission && rightType != (int)EMissionType.EMT_MainMission)
                {
                    return -1;
                }
                else if (leftType != (int)EMissionType.EMT_MainMission && rightType == (int)EMissionType.EMT_MainMission)
                {
                    return 1;
                }

                return 0;
            }

            // Different states other than finished compare as equal.
            if (leftState == (int)MissionState.MS_Finished)
            {
                return -1;
            }
            else if (rightState == (int)MissionState.MS_Finished)
            {
                return 1;
            }


            return 0;
        }
    }
}
