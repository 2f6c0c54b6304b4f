/*
 * Holds a single int list column, VIPList, read through ReadList with ReadInt.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_VIPLimit : TableRow<Tab_VIPLimit>
    {
        public List<int> VIPList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            VIPList = line.ReadList(line.ReadInt);
        }
    }
}
