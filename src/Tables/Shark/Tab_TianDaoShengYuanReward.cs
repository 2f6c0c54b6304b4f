/*
 * Reads two int lists, ItemIDList then ItemNumList, each with a length set by the data; nothing
 * here checks that the two lengths match.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_TianDaoShengYuanReward : TableRow<Tab_TianDaoShengYuanReward>
    {
        public List<int> ItemIDList { get; private set; }
        public List<int> ItemNumList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemIDList = line.ReadList(line.ReadInt);
            ItemNumList = line.ReadList(line.ReadInt);
        }
    }
}
