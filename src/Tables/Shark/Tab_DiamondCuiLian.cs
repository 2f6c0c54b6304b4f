/*
 * Reads two int lists, AttrValueList and DiamondLevelList, then the int ItemID; neither list's
 * length is checked against the other.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_DiamondCuiLian : TableRow<Tab_DiamondCuiLian>
    {
        public List<int> AttrValueList { get; private set; }
        public List<int> DiamondLevelList { get; private set; }
        public int ItemID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrValueList = line.ReadList(line.ReadInt);
            DiamondLevelList = line.ReadList(line.ReadInt);
            ItemID = line.ReadInt();
        }
    }
}
