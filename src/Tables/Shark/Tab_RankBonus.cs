/*
 * Holds one row whose only column is a list of integer ranks.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RankBonus : TableRow<Tab_RankBonus>
    {
        public List<int> RankList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            RankList = line.ReadList(line.ReadInt);
        }
    }
}
