/*
 * Holds one row whose only column is an int list, TimeList, read with ReadList.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_WeekPlan : TableRow<Tab_WeekPlan>
    {
        public List<int> TimeList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            TimeList = line.ReadList(line.ReadInt);
        }
    }
}
