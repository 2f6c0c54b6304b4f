/*
 * Row type with a single int list, AttrValueList, which is all ReadColumns reads.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipTips : TableRow<Tab_EquipTips>
    {
        public List<int> AttrValueList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrValueList = line.ReadList(line.ReadInt);
        }
    }
}
