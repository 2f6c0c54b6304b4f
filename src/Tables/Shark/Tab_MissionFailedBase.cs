/*
 * Row type whose only column is FailedIDList, an integer list read with ReadList and ReadInt.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MissionFailedBase : TableRow<Tab_MissionFailedBase>
    {
        public List<int> FailedIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FailedIDList = line.ReadList(line.ReadInt);
        }
    }
}
