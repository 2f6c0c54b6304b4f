/*
 * Reads a name string and then an integer list per row; ID is taken from GetId, so no column is
 * read for it.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_AuctionClass : TableRow<Tab_AuctionClass>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string Name { get; private set; }
        public List<int> TypeList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Name = line.ReadString();
            TypeList = line.ReadList(line.ReadInt);
        }
    }
}
