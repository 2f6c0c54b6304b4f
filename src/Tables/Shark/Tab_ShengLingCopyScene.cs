/*
 * Loads one scene row: an item id list first, then three integers, with Id supplied by the base
 * row rather than by a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShengLingCopyScene : TableRow<Tab_ShengLingCopyScene>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> ItemList { get; private set; }
        public int RoleBaseAttrId { get; private set; }
        public int Type { get; private set; }
        public int UnLockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemList = line.ReadList(line.ReadInt);
            RoleBaseAttrId = line.ReadInt();
            Type = line.ReadInt();
            // UnLockLevel is the last column this row reads.
            UnLockLevel = line.ReadInt();
        }
    }
}
