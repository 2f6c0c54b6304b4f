/*
 * Reads an integer list, a name and a page number per row, with ID supplied by GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ItemCompoundType : TableRow<Tab_ItemCompoundType>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> CompoundIDList { get; private set; }
        public string Name { get; private set; }
        public int Page { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Read before Name and Page, matching the column order.
            CompoundIDList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
            Page = line.ReadInt();
        }
    }
}
