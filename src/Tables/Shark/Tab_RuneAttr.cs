/*
 * Holds one rune attribute row: three integer lists for attribute IDs, increments and values, then
 * experience, a level-up type and two unlock columns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RuneAttr : TableRow<Tab_RuneAttr>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AttrIDList { get; private set; }
        public List<int> AttrValueIncList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int Exp { get; private set; }
        public int LevelupType { get; private set; }
        public int UnLockTowerId { get; private set; }
        public int UnlockTowID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The three lists are read independently, and nothing here checks that their lengths
            // agree.
            AttrIDList = line.ReadList(line.ReadInt);
            AttrValueIncList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            Exp = line.ReadInt();
            LevelupType = line.ReadInt();
            // UnLockTowerId and UnlockTowID are two distinct columns, read in this order.
            UnLockTowerId = line.ReadInt();
            UnlockTowID = line.ReadInt();
        }
    }
}
