/*
 * Row type that reads an item id, a name, twelve separate int attribute ids laid out as three
 * groups of four (Set1 to Set3, suffixes 0 to 3), and a trailing int list. Id comes from the
 * inherited GetId(), not from a column. The Read calls take no column name or index, so the twelve
 * ints are bound to their properties purely by the order of the calls.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipSlotSetAttr : TableRow<Tab_EquipSlotSetAttr>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int ItemID { get; private set; }
        public string Name { get; private set; }
        public int Set1AttrID0 { get; private set; }
        public int Set1AttrID1 { get; private set; }
        public int Set1AttrID2 { get; private set; }
        public int Set1AttrID3 { get; private set; }
        public int Set2AttrID0 { get; private set; }
        public int Set2AttrID1 { get; private set; }
        public int Set2AttrID2 { get; private set; }
        public int Set2AttrID3 { get; private set; }
        public int Set3AttrID0 { get; private set; }
        public int Set3AttrID1 { get; private set; }
        public int Set3AttrID2 { get; private set; }
        public int Set3AttrID3 { get; private set; }
        public List<int> SetNumList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemID = line.ReadInt();
            Name = line.ReadString();
            // The twelve reads below are positional. Inserting or dropping one would shift every
            // later value, SetNumList included, into the wrong property.
            Set1AttrID0 = line.ReadInt();
            Set1AttrID1 = line.ReadInt();
            Set1AttrID2 = line.ReadInt();
            Set1AttrID3 = line.ReadInt();
            Set2AttrID0 = line.ReadInt();
            Set2AttrID1 = line.ReadInt();
            Set2AttrID2 = line.ReadInt();
            Set2AttrID3 = line.ReadInt();
            Set3AttrID0 = line.ReadInt();
            Set3AttrID1 = line.ReadInt();
            Set3AttrID2 = line.ReadInt();
            Set3AttrID3 = line.ReadInt();
            SetNumList = line.ReadList(line.ReadInt);
        }
    }
}
