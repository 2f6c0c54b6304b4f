/*
 * Row type for round bonuses made of four integer lists: bound money rates, boss item counts,
 * experience rates and item counts. ReadColumns reads each with ReadList and ReadInt in that
 * column order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MissionRoundBonus : TableRow<Tab_MissionRoundBonus>
    {
        public List<int> BindMoneyRateList { get; private set; }
        public List<int> BossItemCountList { get; private set; }
        public List<int> ExpRateList { get; private set; }
        public List<int> ItemCountList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BindMoneyRateList = line.ReadList(line.ReadInt);
            BossItemCountList = line.ReadList(line.ReadInt);
            ExpRateList = line.ReadList(line.ReadInt);
            ItemCountList = line.ReadList(line.ReadInt);
        }
    }
}
