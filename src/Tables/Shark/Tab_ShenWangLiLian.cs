/*
 * One goal-and-reward row: ReadColumns reads integers for the goal and reward fields with a list
 * of item ids between them, while ID comes from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShenWangLiLian : TableRow<Tab_ShenWangLiLian>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int DicStrId { get; private set; }
        public int GoalNum { get; private set; }
        public int GoalType { get; private set; }
        public List<int> ItemIdList { get; private set; }
        public int RewaredId { get; private set; }
        public int RewaredNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DicStrId = line.ReadInt();
            GoalNum = line.ReadInt();
            GoalType = line.ReadInt();
            // This list sits between GoalType and RewaredId, so the reads after it follow only
            // once the list column has been read.
            ItemIdList = line.ReadList(line.ReadInt);
            RewaredId = line.ReadInt();
            RewaredNum = line.ReadInt();
        }
    }
}
