/*
 * Reads two int lists, AttrIdList and then AttrValueList, with no check that their lengths match.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipAttrValue : TableRow<Tab_EquipAttrValue>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
        }
    }
}
