/*
 * Holds one row of two integer lists, legend attribute ids and values, read in that order with no
 * length check between them.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingZhangLegendBase : TableRow<Tab_XingZhangLegendBase>
    {
        public List<int> LegendAttrIdList { get; private set; }
        public List<int> LegendAttrValueList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            LegendAttrIdList = line.ReadList(line.ReadInt);
            LegendAttrValueList = line.ReadList(line.ReadInt);
        }
    }
}
