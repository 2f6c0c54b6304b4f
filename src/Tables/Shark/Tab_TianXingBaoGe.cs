/*
 * Holds one row of two int lists, ItemIdList then ItemNumList, read in that order with independent
 * lengths.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_TianXingBaoGe : TableRow<Tab_TianXingBaoGe>
    {
        public List<int> ItemIdList { get; private set; }
        public List<int> ItemNumList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemIdList = line.ReadList(line.ReadInt);
            ItemNumList = line.ReadList(line.ReadInt);
        }
    }
}
