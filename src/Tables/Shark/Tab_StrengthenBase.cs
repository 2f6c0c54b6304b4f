/*
 * Maps one row, keyed by GetId, to a goal count, an icon name, an int parameter list and several
 * int settings, all read in sequence.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StrengthenBase : TableRow<Tab_StrengthenBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int GoalNum { get; private set; }
        public string Icon { get; private set; }
        public List<int> ParamList { get; private set; }
        public int Recommend { get; private set; }
        public int ShowCombatPower { get; private set; }
        public int SortLevel { get; private set; }
        public int StrDictID { get; private set; }
        public int UseLogic { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The reads are in alphabetical order of the property names; adding a column means
            // inserting its read where that column sits in the line.
            GoalNum = line.ReadInt();
            Icon = line.ReadString();
            ParamList = line.ReadList(line.ReadInt);
            Recommend = line.ReadInt();
            ShowCombatPower = line.ReadInt();
            SortLevel = line.ReadInt();
            StrDictID = line.ReadInt();
            UseLogic = line.ReadInt();
        }
    }
}
