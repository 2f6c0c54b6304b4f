/*
 * Reads a single column, AttrList, as a list of ints, using ReadInt for each element.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipExtraAttr : TableRow<Tab_EquipExtraAttr>
    {
        public List<int> AttrList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrList = line.ReadList(line.ReadInt);
        }
    }
}
