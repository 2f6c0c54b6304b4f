/*
 * Reads two integers, a name and a trailing integer list per row; ID comes from GetId on the base
 * row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_AuctionType : TableRow<Tab_AuctionType>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int Component { get; private set; }
        public int Menpai { get; private set; }
        public string Name { get; private set; }
        public List<int> OrderList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Component = line.ReadInt();
            Menpai = line.ReadInt();
            Name = line.ReadString();
            // OrderList is the final column, read by ReadList with ReadInt as the element reader.
            OrderList = line.ReadList(line.ReadInt);
        }
    }
}
