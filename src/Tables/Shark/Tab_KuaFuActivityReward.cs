/*
 * Reads two integer lists followed by an activity id and a point value per row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_KuaFuActivityReward : TableRow<Tab_KuaFuActivityReward>
    {
        public List<int> ItemCountList { get; private set; }
        public List<int> ItemIdList { get; private set; }
        public int KuaFuActivityId { get; private set; }
        public int Point { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // ItemCountList is read before ItemIdList, following the column order; their lengths
            // are not compared.
            ItemCountList = line.ReadList(line.ReadInt);
            ItemIdList = line.ReadList(line.ReadInt);
            KuaFuActivityId = line.ReadInt();
            Point = line.ReadInt();
        }
    }
}
