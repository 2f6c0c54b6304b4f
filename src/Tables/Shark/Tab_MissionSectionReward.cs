/*
 * Row type for mission section rewards, keyed through GetId. It holds an icon id, a name, lists of
 * reward item ids and numbers, tip, section description and section order strings, and a boolean
 * list.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MissionSectionReward : TableRow<Tab_MissionSectionReward>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int Icon { get; private set; }
        public string Name { get; private set; }
        public List<int> RewardItemIDList { get; private set; }
        public List<int> RewardItemNumList { get; private set; }
        public string RewardTips { get; private set; }
        public string SectionDesc { get; private set; }
        public string SectionOrder { get; private set; }
        public List<bool> ShowEffectList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Icon = line.ReadInt();
            Name = line.ReadString();
            RewardItemIDList = line.ReadList(line.ReadInt);
            RewardItemNumList = line.ReadList(line.ReadInt);
            RewardTips = line.ReadString();
            SectionDesc = line.ReadString();
            // SectionOrder is read as a string, not an integer.
            SectionOrder = line.ReadString();
            // ReadList is given line.ReadBool here, so each element of ShowEffectList is parsed as
            // a boolean.
            ShowEffectList = line.ReadList(line.ReadBool);
        }
    }
}
