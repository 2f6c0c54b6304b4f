/*
 * Reads three integer lists and one integer per row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_BonusByStage : TableRow<Tab_BonusByStage>
    {
        public List<int> ItemIDList { get; private set; }
        public List<int> ItemNumList { get; private set; }
        public List<int> MenPaiAwardList { get; private set; }
        public int MenPaiNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // ItemIDList and ItemNumList are separate columns whose lengths are read
            // independently; MenPaiNum, the only scalar, comes last.
            ItemIDList = line.ReadList(line.ReadInt);
            ItemNumList = line.ReadList(line.ReadInt);
            MenPaiAwardList = line.ReadList(line.ReadInt);
            MenPaiNum = line.ReadInt();
        }
    }
}
