/*
 * Reads two integer lists followed by three integers per row, in the same order as the properties
 * are declared.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_BenYuanItemLevelUp : TableRow<Tab_BenYuanItemLevelUp>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int Exp { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            // Exp, ItemCount and ItemId are all integers, so reordering these three reads would
            // compile unchanged and put values in the wrong properties.
            Exp = line.ReadInt();
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
        }
    }
}
