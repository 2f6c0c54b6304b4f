/*
 * Holds one rank type row: a name and a list of rank IDs, read in that order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RankType : TableRow<Tab_RankType>
    {
        public string Name { get; private set; }
        public List<int> RankIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Name = line.ReadString();
            RankIDList = line.ReadList(line.ReadInt);
        }
    }
}
