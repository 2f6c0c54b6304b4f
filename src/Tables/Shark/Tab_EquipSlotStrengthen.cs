/*
 * Row type holding attribute id and value lists, an experience requirement, high and low equip
 * level requirements, and a money amount and type. ReadColumns reads them in declaration order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipSlotStrengthen : TableRow<Tab_EquipSlotStrengthen>
    {
        public List<int> AttrIDList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int ExpNeed { get; private set; }
        public int HighEquipNeedLevel { get; private set; }
        public int LowEquipNeedLevel { get; private set; }
        public int MoneyNum { get; private set; }
        public int MoneyType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The id and value lists are read as separate columns, and nothing here checks that
            // their lengths match when they are paired by index.
            AttrIDList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            ExpNeed = line.ReadInt();
            HighEquipNeedLevel = line.ReadInt();
            LowEquipNeedLevel = line.ReadInt();
            MoneyNum = line.ReadInt();
            MoneyType = line.ReadInt();
        }
    }
}
