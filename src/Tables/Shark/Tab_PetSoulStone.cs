/*
 * Holds one soul stone row: two integer lists for attribute IDs and values, then an item ID,
 * level, type and unlock limit.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_PetSoulStone : TableRow<Tab_PetSoulStone>
    {
        public List<int> AttrIDList { get; private set; }
        public List<int> AttrList { get; private set; }
        public int ItemID { get; private set; }
        public int Level { get; private set; }
        public int Type { get; private set; }
        public int UnlockLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The two lists are read independently, so their lengths are not compared here.
            AttrIDList = line.ReadList(line.ReadInt);
            AttrList = line.ReadList(line.ReadInt);
            ItemID = line.ReadInt();
            Level = line.ReadInt();
            Type = line.ReadInt();
            UnlockLimit = line.ReadInt();
        }
    }
}
