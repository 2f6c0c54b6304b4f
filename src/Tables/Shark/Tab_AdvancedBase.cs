/*
 * Reads seven columns per row into properties settable only inside the class: two integer lists,
 * then integers with one string among them. ID is derived from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_AdvancedBase : TableRow<Tab_AdvancedBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AddAttrList { get; private set; }
        public List<int> AddAttrTypeList { get; private set; }
        public int AdvancedLevel { get; private set; }
        public int ItemID { get; private set; }
        public string Name { get; private set; }
        public int PayItem { get; private set; }
        public int PowerLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // AddAttrList and AddAttrTypeList are read as separate lists, and nothing here checks
            // that their lengths agree.
            AddAttrList = line.ReadList(line.ReadInt);
            AddAttrTypeList = line.ReadList(line.ReadInt);
            AdvancedLevel = line.ReadInt();
            ItemID = line.ReadInt();
            Name = line.ReadString();
            PayItem = line.ReadInt();
            PowerLimit = line.ReadInt();
        }
    }
}
