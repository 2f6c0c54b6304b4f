/*
 * Reads a row of an integer list and a name; Id is exposed from GetId and is not one of the
 * columns read.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ActivityType : TableRow<Tab_ActivityType>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> ActiveIDList { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActiveIDList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
        }
    }
}
