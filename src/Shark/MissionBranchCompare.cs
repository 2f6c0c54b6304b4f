/*
 * Adapts the static MissionManager.GetMissionBranchSort into an IComparer<int> over mission ids.
 */
using System.Collections.Generic;

namespace Shark
{
    public class MissionBranchCompare : IComparer<int>
    {
        public int Compare(int idLeft, int idRight)
        {
            return MissionManager.GetMissionBranchSort(idLeft, idRight);
        }
    }
}
