/*
 * Holds one recharge gift row: the Glod value, a per-job item list, and lists of reward item IDs
 * and counts, with Id taken from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RechargeGift : TableRow<Tab_RechargeGift>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int Glod { get; private set; }
        public List<int> ItemByJobList { get; private set; }
        public List<int> RewardItemIdList { get; private set; }
        public List<int> RewardItemNumList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Glod = line.ReadInt();
            ItemByJobList = line.ReadList(line.ReadInt);
            // Reward IDs and counts are read as separate lists, so nothing here ties them together
            // by index.
            RewardItemIdList = line.ReadList(line.ReadInt);
            RewardItemNumList = line.ReadList(line.ReadInt);
        }
    }
}
