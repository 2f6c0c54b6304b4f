/*
 * Row type for mission rewards: bound money, the cost of doubling the bonus, experience, four
 * integer lists of item ids and counts, and a section progress value, all read in that order by
 * ReadColumns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MissionBonus : TableRow<Tab_MissionBonus>
    {
        public int BindMoney { get; private set; }
        public int DoubleBonusCost { get; private set; }
        public int Exp { get; private set; }
        public List<int> ItemIDList { get; private set; }
        public List<int> ItemNumList { get; private set; }
        public List<int> MenPaiItemIDList { get; private set; }
        public List<int> MenPaiNumList { get; private set; }
        public int SectionProcess { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BindMoney = line.ReadInt();
            DoubleBonusCost = line.ReadInt();
            Exp = line.ReadInt();
            // Four list columns come one after another here, each parsed with ReadInt as the
            // element reader.
            ItemIDList = line.ReadList(line.ReadInt);
            ItemNumList = line.ReadList(line.ReadInt);
            MenPaiItemIDList = line.ReadList(line.ReadInt);
            MenPaiNumList = line.ReadList(line.ReadInt);
            SectionProcess = line.ReadInt();
        }
    }
}
