/*
 * Reads one row whose Price is kept as a string, not a number. Three integer lists follow in this
 * order: RewardByJobList, RewardList and RewardNumList.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_YunGou : TableRow<Tab_YunGou>
    {
        public string Price { get; private set; }
        public List<int> RewardByJobList { get; private set; }
        public List<int> RewardList { get; private set; }
        public List<int> RewardNumList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Price = line.ReadString();
            RewardByJobList = line.ReadList(line.ReadInt);
            RewardList = line.ReadList(line.ReadInt);
            RewardNumList = line.ReadList(line.ReadInt);
        }
    }
}
