/*
 * Row type holding a BuffDictIDList of ints, a DictID and a LevelExp, read in that order by
 * ReadColumns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_FormationLevel : TableRow<Tab_FormationLevel>
    {
        public List<int> BuffDictIDList { get; private set; }
        public int DictID { get; private set; }
        public int LevelExp { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BuffDictIDList = line.ReadList(line.ReadInt);
            DictID = line.ReadInt();
            LevelExp = line.ReadInt();
        }
    }
}
