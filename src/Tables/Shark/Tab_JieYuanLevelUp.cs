/*
 * Reads two integer lists and two integers per row, lists first.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_JieYuanLevelUp : TableRow<Tab_JieYuanLevelUp>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int ExpByTime { get; private set; }
        public int ExpNeed { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // AttrIdList and AttrValueList lengths are not compared; code pairing them by index
            // must allow for a mismatch.
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            ExpByTime = line.ReadInt();
            ExpNeed = line.ReadInt();
        }
    }
}
