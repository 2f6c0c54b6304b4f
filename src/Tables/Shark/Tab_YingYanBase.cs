/*
 * Reads one row made of an integer list, NumberList, followed by three integer columns, PigCount,
 * QuestCount and Time, in that order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_YingYanBase : TableRow<Tab_YingYanBase>
    {
        public List<int> NumberList { get; private set; }
        public int PigCount { get; private set; }
        public int QuestCount { get; private set; }
        public int Time { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            NumberList = line.ReadList(line.ReadInt);
            PigCount = line.ReadInt();
            QuestCount = line.ReadInt();
            Time = line.ReadInt();
        }
    }
}
