/*
 * Reads an integer, a name, another integer and an integer list per row, in column order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_JieYuanSuitInfo : TableRow<Tab_JieYuanSuitInfo>
    {
        public int ActiveCount { get; private set; }
        public string Name { get; private set; }
        public int Quailty { get; private set; }
        public List<int> SuitIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActiveCount = line.ReadInt();
            Name = line.ReadString();
            Quailty = line.ReadInt();
            // SuitIDList is the last column; each element is parsed by ReadInt.
            SuitIDList = line.ReadList(line.ReadInt);
        }
    }
}
