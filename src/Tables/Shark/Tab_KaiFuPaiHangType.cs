/*
 * Reads four integer lists, a boolean and a label per row, with ID from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_KaiFuPaiHangType : TableRow<Tab_KaiFuPaiHangType>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> GoalList { get; private set; }
        public bool IsBind { get; private set; }
        public string Label { get; private set; }
        public List<int> RewardByJobList { get; private set; }
        public List<int> RewardList { get; private set; }
        public List<int> RewardNumList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The reward lists are read as three separate columns, so nothing here ensures
            // RewardList and RewardNumList have equal lengths.
            GoalList = line.ReadList(line.ReadInt);
            // IsBind sits between the goal list and the reward lists and is read with ReadBool.
            IsBind = line.ReadBool();
            Label = line.ReadString();
            RewardByJobList = line.ReadList(line.ReadInt);
            RewardList = line.ReadList(line.ReadInt);
            RewardNumList = line.ReadList(line.ReadInt);
        }
    }
}
