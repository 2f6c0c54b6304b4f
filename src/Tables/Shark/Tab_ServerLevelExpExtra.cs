/*
 * Holds one row of two integer lists, ExtarRateList then ServerLevelLimitList. They are read
 * independently, so their lengths are not compared here.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ServerLevelExpExtra : TableRow<Tab_ServerLevelExpExtra>
    {
        public List<int> ExtarRateList { get; private set; }
        public List<int> ServerLevelLimitList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ExtarRateList = line.ReadList(line.ReadInt);
            ServerLevelLimitList = line.ReadList(line.ReadInt);
        }
    }
}
