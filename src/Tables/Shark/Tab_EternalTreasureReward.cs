/*
 * Row type with an int list BonusIndexList, then DicId, Level and ScoreLimit ints. ID is supplied
 * by the base GetId() and is not read from the line itself.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EternalTreasureReward : TableRow<Tab_EternalTreasureReward>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> BonusIndexList { get; private set; }
        public int DicId { get; private set; }
        public int Level { get; private set; }
        public int ScoreLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BonusIndexList = line.ReadList(line.ReadInt);
            DicId = line.ReadInt();
            Level = line.ReadInt();
            ScoreLimit = line.ReadInt();
        }
    }
}
