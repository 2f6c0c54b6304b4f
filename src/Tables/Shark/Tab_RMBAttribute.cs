/*
 * Holds one row whose single column is a list of integer parameters.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RMBAttribute : TableRow<Tab_RMBAttribute>
    {
        public List<int> ParamList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ParamList = line.ReadList(line.ReadInt);
        }
    }
}
