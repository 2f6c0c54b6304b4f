/*
 * Reads a reward row of four ints, two int lists and then two more ints, each stored in a property
 * that outside code can read but not set.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ChiJiRewardBase : TableRow<Tab_ChiJiRewardBase>
    {
        public int Judge { get; private set; }
        public int Level { get; private set; }
        public int MaxRank { get; private set; }
        public int MinRank { get; private set; }
        /// <summary>
        /// RewardCountList and RewardIDList are read as separate lists, and nothing here checks
        /// that they have the same length or pairs their entries up.
        /// </summary>
        public List<int> RewardCountList { get; private set; }
        public List<int> RewardIDList { get; private set; }
        public int Title { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Judge = line.ReadInt();
            Level = line.ReadInt();
            MaxRank = line.ReadInt();
            MinRank = line.ReadInt();
            RewardCountList = line.ReadList(line.ReadInt);
            RewardIDList = line.ReadList(line.ReadInt);
            Title = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
