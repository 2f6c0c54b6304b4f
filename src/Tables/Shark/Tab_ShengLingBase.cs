/*
 * One row of unlock and item-cost data: an icon, an item count and id, a list of levels and an
 * unlock level, read in column order; Id comes from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShengLingBase : TableRow<Tab_ShengLingBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public string Icon { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }
        /// <summary>
        /// Read as an integer list, with ReadInt applied to each element.
        /// </summary>
        public List<int> SpecialLevelList { get; private set; }
        public int UnlockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Icon = line.ReadString();
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
            SpecialLevelList = line.ReadList(line.ReadInt);
            UnlockLevel = line.ReadInt();
        }
    }
}
