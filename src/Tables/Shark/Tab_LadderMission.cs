/*
 * Reads two integer lists and two integers per row, in column order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_LadderMission : TableRow<Tab_LadderMission>
    {
        public List<int> HonorList { get; private set; }
        public int IdStrDic { get; private set; }
        public int ShowId { get; private set; }
        public List<int> TargetList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // HonorList and TargetList are separate columns with no length check linking them.
            HonorList = line.ReadList(line.ReadInt);
            IdStrDic = line.ReadInt();
            ShowId = line.ReadInt();
            TargetList = line.ReadList(line.ReadInt);
        }
    }
}
