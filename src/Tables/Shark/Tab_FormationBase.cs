/*
 * Row type with BrokenItem and UnlockItem ints, an int ExpList, and Icon and Name strings.
 * ReadColumns reads them in declaration order, with ExpList second.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_FormationBase : TableRow<Tab_FormationBase>
    {
        public int BrokenItem { get; private set; }
        public List<int> ExpList { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public int UnlockItem { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BrokenItem = line.ReadInt();
            ExpList = line.ReadList(line.ReadInt);
            Icon = line.ReadString();
            Name = line.ReadString();
            UnlockItem = line.ReadInt();
        }
    }
}
