/*
 * Holds one achievement sub class row, its achievement ids and name, read by ReadColumns with the
 * list first, then the name.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_AchievementSubClass : TableRow<Tab_AchievementSubClass>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AchievementIDList { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AchievementIDList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
        }
    }
}
