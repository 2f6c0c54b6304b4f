/*
 * Holds one treasure row: a list of item integers, read first, then a tower ID.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RunesTreasureBase : TableRow<Tab_RunesTreasureBase>
    {
        public List<int> ItemList { get; private set; }
        public int TowerId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemList = line.ReadList(line.ReadInt);
            TowerId = line.ReadInt();
        }
    }
}
