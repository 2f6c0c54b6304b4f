/*
 * Reads one integer list per row into ItemIDList, through ReadList with ReadInt as the element
 * reader.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CSEvalueReward : TableRow<Tab_CSEvalueReward>
    {
        public List<int> ItemIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemIDList = line.ReadList(line.ReadInt);
        }
    }
}
