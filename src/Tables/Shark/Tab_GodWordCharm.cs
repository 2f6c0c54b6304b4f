/*
 * Row type with a CraftItemList of ints, a CraftReq int, Icon and Name strings and a
 * StrDictionryID int, read in declaration order by ReadColumns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GodWordCharm : TableRow<Tab_GodWordCharm>
    {
        public List<int> CraftItemList { get; private set; }
        public int CraftReq { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public int StrDictionryID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CraftItemList = line.ReadList(line.ReadInt);
            CraftReq = line.ReadInt();
            Icon = line.ReadString();
            Name = line.ReadString();
            StrDictionryID = line.ReadInt();
        }
    }
}
