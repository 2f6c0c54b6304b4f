/*
 * Holds only ShowItemList, an integer list read with ReadList and ReadInt; no ID accessor.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarSkyMoneyTree : TableRow<Tab_StarSkyMoneyTree>
    {
        public List<int> ShowItemList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ShowItemList = line.ReadList(line.ReadInt);
        }
    }
}
