/*
 * Row type for round-mission settings, keyed through GetId. It holds a cooldown type, double
 * experience, the cost and cost type of taking a mission, a level limit, a name, a title, round
 * and session counts, a list of item ids to show, and a VIP requirement. ReadColumns reads them in
 * that order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MissionRoundConfig : TableRow<Tab_MissionRoundConfig>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int CooldownType { get; private set; }
        public int DoubleExp { get; private set; }
        public int GetMissionCost { get; private set; }
        public int GetMissionCostType { get; private set; }
        public int LevelLimit { get; private set; }
        public string Name { get; private set; }
        public int RoundTitle { get; private set; }
        public int Rounds { get; private set; }
        public int Sessions { get; private set; }
        public List<int> ShowItemIDList { get; private set; }
        public int VipNeed { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CooldownType = line.ReadInt();
            DoubleExp = line.ReadInt();
            GetMissionCost = line.ReadInt();
            GetMissionCostType = line.ReadInt();
            LevelLimit = line.ReadInt();
            Name = line.ReadString();
            RoundTitle = line.ReadInt();
            Rounds = line.ReadInt();
            Sessions = line.ReadInt();
            // ShowItemIDList is the only list column, and it sits between two integer columns,
            // with Sessions before it and VipNeed after it.
            ShowItemIDList = line.ReadList(line.ReadInt);
            VipNeed = line.ReadInt();
        }
    }
}
