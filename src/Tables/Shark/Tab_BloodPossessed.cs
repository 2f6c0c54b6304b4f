/*
 * Reads two integers and then an integer list per row. ID is not read from a column but returned
 * by GetId from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_BloodPossessed : TableRow<Tab_BloodPossessed>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int CoolDownTimeID { get; private set; }
        public int DurationTime { get; private set; }
        public List<int> JobModelIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CoolDownTimeID = line.ReadInt();
            DurationTime = line.ReadInt();
            JobModelIDList = line.ReadList(line.ReadInt);
        }
    }
}
