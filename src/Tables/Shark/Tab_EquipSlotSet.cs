/*
 * Row type pairing two int lists, SetTypeList and then SlotAttrIDList, read in that order; Id
 * comes from the base GetId() rather than from a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipSlotSet : TableRow<Tab_EquipSlotSet>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> SetTypeList { get; private set; }
        public List<int> SlotAttrIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            SetTypeList = line.ReadList(line.ReadInt);
            SlotAttrIDList = line.ReadList(line.ReadInt);
        }
    }
}
