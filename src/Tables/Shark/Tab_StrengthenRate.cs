/*
 * Holds a level and its int RateList, read in that order; the length of RateList comes from the
 * data alone.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StrengthenRate : TableRow<Tab_StrengthenRate>
    {
        public int Level { get; private set; }
        public List<int> RateList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Level = line.ReadInt();
            RateList = line.ReadList(line.ReadInt);
        }
    }
}
