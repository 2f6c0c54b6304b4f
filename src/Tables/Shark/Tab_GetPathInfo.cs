/*
 * Row type holding an int list, GetPathInfoIDList, and a single NoPathID int, with the list read
 * first.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GetPathInfo : TableRow<Tab_GetPathInfo>
    {
        public List<int> GetPathInfoIDList { get; private set; }
        public int NoPathID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GetPathInfoIDList = line.ReadList(line.ReadInt);
            NoPathID = line.ReadInt();
        }
    }
}
