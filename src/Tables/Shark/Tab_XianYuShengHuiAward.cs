/*
 * Reads one award row: six integer columns and one integer list, ShowItemList, taken in
 * alphabetical order of the property names.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XianYuShengHuiAward : TableRow<Tab_XianYuShengHuiAward>
    {
        public int AwardIdex { get; private set; }
        public int DicId { get; private set; }
        public int LevelLimit { get; private set; }
        public int Parm { get; private set; }
        public int ParmSec { get; private set; }
        public List<int> ShowItemList { get; private set; }
        public int XianYuId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AwardIdex = line.ReadInt();
            DicId = line.ReadInt();
            LevelLimit = line.ReadInt();
            Parm = line.ReadInt();
            ParmSec = line.ReadInt();
            // The list sits between two scalar columns, so moving this read would put XianYuId
            // onto the wrong column.
            ShowItemList = line.ReadList(line.ReadInt);
            XianYuId = line.ReadInt();
        }
    }
}
