/*
 * Reads two integer lists and then ModelTypeId from each row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_HuanLeXunBao : TableRow<Tab_HuanLeXunBao>
    {
        public List<int> ItemIDList { get; private set; }
        public List<int> ItemNumList { get; private set; }
        public int ModelTypeId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The two lists are parsed separately, so a consumer pairing ItemIDList with
            // ItemNumList by index must handle differing lengths.
            ItemIDList = line.ReadList(line.ReadInt);
            ItemNumList = line.ReadList(line.ReadInt);
            ModelTypeId = line.ReadInt();
        }
    }
}
