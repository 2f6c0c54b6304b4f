/*
 * Parses a reward row: a day number, two int gift lists, a level range read max first, and a
 * refresh type.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_VIPInvestReward : TableRow<Tab_VIPInvestReward>
    {
        public int DayNum { get; private set; }
        public List<int> GiftIDList { get; private set; }
        public List<int> GiftNumList { get; private set; }
        public int MaxLvlLimit { get; private set; }
        public int MinLvlLimit { get; private set; }
        public int RefreshType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DayNum = line.ReadInt();
            GiftIDList = line.ReadList(line.ReadInt);
            GiftNumList = line.ReadList(line.ReadInt);
            // MaxLvlLimit comes before MinLvlLimit in the line; reversing these reads would invert
            // the range without any error.
            MaxLvlLimit = line.ReadInt();
            MinLvlLimit = line.ReadInt();
            RefreshType = line.ReadInt();
        }
    }
}
