/*
 * Reads a row of three integers, two integer lists, a name, an icon id and a final integer list;
 * ID is exposed from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_BloodMix : TableRow<Tab_BloodMix>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int BloodPossessedId { get; private set; }
        public int CostItemCount { get; private set; }
        public int CostItemID { get; private set; }
        public List<int> FakeobjIdList { get; private set; }
        public List<int> LevelUpConditionValueList { get; private set; }
        public string Name { get; private set; }
        public int NameIconId { get; private set; }
        public List<int> PassiveSkillList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The reads take no column index, so the order below is the column layout; the three
            // leading integers share a type, so misordering them would still compile.
            BloodPossessedId = line.ReadInt();
            CostItemCount = line.ReadInt();
            CostItemID = line.ReadInt();
            FakeobjIdList = line.ReadList(line.ReadInt);
            LevelUpConditionValueList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
            NameIconId = line.ReadInt();
            PassiveSkillList = line.ReadList(line.ReadInt);
        }
    }
}
