/*
 * Defines a row type whose ReadColumns pulls an int, an int list and two floats off a TableLine in
 * a fixed order; the private setters are assigned in ReadColumns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipSetStoneAttr : TableRow<Tab_EquipSetStoneAttr>
    {
        public int AttrID { get; private set; }
        public List<int> LevelAttrList { get; private set; }
        public float MaxAttr { get; private set; }
        public float MinAttr { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrID = line.ReadInt();
            LevelAttrList = line.ReadList(line.ReadInt);
            MaxAttr = line.ReadFloat();
            MinAttr = line.ReadFloat();
        }
    }
}
