/*
 * Maps one table row to a single integer list, read through ReadList with ReadInt as the reader
 * for each element.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ActivityBonus : TableRow<Tab_ActivityBonus>
    {
        public List<int> ParamList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ParamList = line.ReadList(line.ReadInt);
        }
    }
}
