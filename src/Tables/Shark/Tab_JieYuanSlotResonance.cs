/*
 * Reads two integer lists and MinLevel per row, with ID taken from GetId instead of a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_JieYuanSlotResonance : TableRow<Tab_JieYuanSlotResonance>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AttrIDList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int MinLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The two lists are read independently, so their lengths may differ.
            AttrIDList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            MinLevel = line.ReadInt();
        }
    }
}
