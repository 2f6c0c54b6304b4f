/*
 * Row type holding an integer list, CountMaxList, followed by two integers, ItemID and LimitLvl,
 * read in that column order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MopUpBase : TableRow<Tab_MopUpBase>
    {
        public List<int> CountMaxList { get; private set; }
        public int ItemID { get; private set; }
        public int LimitLvl { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CountMaxList = line.ReadList(line.ReadInt);
            ItemID = line.ReadInt();
            LimitLvl = line.ReadInt();
        }
    }
}
