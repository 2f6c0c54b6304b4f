/*
 * Reads one section row, keyed through GetId: a max count, two names, a list of starmap ids and an
 * unlock level.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarmapSection : TableRow<Tab_StarmapSection>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int MaxStarmap { get; private set; }
        public string Name { get; private set; }
        public string OrderName { get; private set; }
        public List<int> StarmapList { get; private set; }
        public int UnlockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MaxStarmap = line.ReadInt();
            Name = line.ReadString();
            OrderName = line.ReadString();
            // StarmapList's length comes from the data alone; MaxStarmap is a separate column and
            // is not checked against it.
            StarmapList = line.ReadList(line.ReadInt);
            UnlockLevel = line.ReadInt();
        }
    }
}
