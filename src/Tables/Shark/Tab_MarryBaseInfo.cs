/*
 * Row type for marriage base settings, keyed through GetId. ReadColumns fills it with item counts,
 * a gold amount and type, the HaveHunLi flag, and two integer item id lists. Every setter is
 * private, so values are set only during ReadColumns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MarryBaseInfo : TableRow<Tab_MarryBaseInfo>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int FirstItemNum { get; private set; }
        public List<int> FirstMenPaiItemIdList { get; private set; }
        public int GoldNum { get; private set; }
        public int GoldType { get; private set; }
        public bool HaveHunLi { get; private set; }
        public int ItemId { get; private set; }
        public int ItemNum { get; private set; }
        public int SecondItemNum { get; private set; }
        public List<int> SecondMenPaiItemIdList { get; private set; }

        /// <summary>
        /// The reads follow the column order exactly, and the list columns sit between scalar
        /// columns here. Reordering a line shifts every later value into the wrong property.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            FirstItemNum = line.ReadInt();
            FirstMenPaiItemIdList = line.ReadList(line.ReadInt);
            GoldNum = line.ReadInt();
            GoldType = line.ReadInt();
            HaveHunLi = line.ReadBool();
            ItemId = line.ReadInt();
            ItemNum = line.ReadInt();
            SecondItemNum = line.ReadInt();
            SecondMenPaiItemIdList = line.ReadList(line.ReadInt);
        }
    }
}
