/*
 * Holds one achievement class row, its count points, name and sub class ids, read once by
 * ReadColumns in fixed order and exposed through private setters.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_AchievementClass : TableRow<Tab_AchievementClass>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int CountPoint { get; private set; }
        public string Name { get; private set; }
        public List<int> SubClassIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CountPoint = line.ReadInt();
            Name = line.ReadString();
            SubClassIDList = line.ReadList(line.ReadInt);
        }
    }
}
