/*
 * Row type with two ints, Component and Hole, followed by two int lists. ReadColumns assigns them
 * in declaration order, and this row exposes no Id accessor.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipSlotSetCost : TableRow<Tab_EquipSlotSetCost>
    {
        public int Component { get; private set; }
        public int Hole { get; private set; }
        public List<int> ItemFirstLevelList { get; private set; }
        public List<int> ItemSecondLevelList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Component = line.ReadInt();
            Hole = line.ReadInt();
            ItemFirstLevelList = line.ReadList(line.ReadInt);
            ItemSecondLevelList = line.ReadList(line.ReadInt);
        }
    }
}
