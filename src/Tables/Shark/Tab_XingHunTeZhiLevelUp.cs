/*
 * Reads one row made of two integer lists, attribute ids and values, plus a MoneyCost integer; the
 * class has no id property of its own.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingHunTeZhiLevelUp : TableRow<Tab_XingHunTeZhiLevelUp>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int MoneyCost { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            MoneyCost = line.ReadInt();
        }
    }
}
