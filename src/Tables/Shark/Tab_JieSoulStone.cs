/*
 * Reads two integer lists, an item id and a float Level per row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_JieSoulStone : TableRow<Tab_JieSoulStone>
    {
        public List<int> AttrIDList { get; private set; }
        public List<int> AttrList { get; private set; }
        public int ItemID { get; private set; }
        public float Level { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIDList = line.ReadList(line.ReadInt);
            AttrList = line.ReadList(line.ReadInt);
            ItemID = line.ReadInt();
            // Level is read as a float, unlike the integer columns before it.
            Level = line.ReadFloat();
        }
    }
}
