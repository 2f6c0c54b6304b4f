/*
 * Reads one row of ints, strings and an integer list in the column order below.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuildPresent : TableRow<Tab_GuildPresent>
    {
        public int AttrID { get; private set; }
        public string IconPath { get; private set; }
        public List<int> ItemIDList { get; private set; }
        public int JobLimit { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrID = line.ReadInt();
            IconPath = line.ReadString();
            // ItemIDList is the only list column; it sits between IconPath and JobLimit, so its
            // read must stay in that position.
            ItemIDList = line.ReadList(line.ReadInt);
            JobLimit = line.ReadInt();
            Name = line.ReadString();
        }
    }
}
