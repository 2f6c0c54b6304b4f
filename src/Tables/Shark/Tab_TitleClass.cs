/*
 * Reads a row with a Name, an int TitleIDList and a TitleNum; TitleNum is a separate column, not
 * the counted length of the list.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_TitleClass : TableRow<Tab_TitleClass>
    {
        public string Name { get; private set; }
        public List<int> TitleIDList { get; private set; }
        public int TitleNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Name = line.ReadString();
            TitleIDList = line.ReadList(line.ReadInt);
            TitleNum = line.ReadInt();
        }
    }
}
