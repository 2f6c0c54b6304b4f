/*
 * Reads one resource row, keyed by GetId: an int list DescribeList, three int ids and a Name
 * string.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StrengthenNeedResource : TableRow<Tab_StrengthenNeedResource>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> DescribeList { get; private set; }
        public int FuncBaseID { get; private set; }
        public int GetPathID { get; private set; }
        public int Icon { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DescribeList = line.ReadList(line.ReadInt);
            FuncBaseID = line.ReadInt();
            GetPathID = line.ReadInt();
            // Icon is an int column read with ReadInt, not a string as in several other tables.
            Icon = line.ReadInt();
            Name = line.ReadString();
        }
    }
}
