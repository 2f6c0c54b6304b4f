/*
 * Holds one reward row: a count, a list of gold values and a name string ID, read in that order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RechargeAndConsumeReward : TableRow<Tab_RechargeAndConsumeReward>
    {
        public int Count { get; private set; }
        public List<int> GoldList { get; private set; }
        public int NameStrId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Count = line.ReadInt();
            GoldList = line.ReadList(line.ReadInt);
            NameStrId = line.ReadInt();
        }
    }
}
