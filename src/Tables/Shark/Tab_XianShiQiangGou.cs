/*
 * Reads one row of a table made of three integer lists, in column order: item ids, limit numbers
 * and RMB values.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XianShiQiangGou : TableRow<Tab_XianShiQiangGou>
    {
        public List<int> ItemIdList { get; private set; }
        public List<int> LimitNumList { get; private set; }
        public List<int> RMBList { get; private set; }

        /// <summary>
        /// The three lists are read independently, and nothing here checks that they have the same
        /// length.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            ItemIdList = line.ReadList(line.ReadInt);
            LimitNumList = line.ReadList(line.ReadInt);
            RMBList = line.ReadList(line.ReadInt);
        }
    }
}
