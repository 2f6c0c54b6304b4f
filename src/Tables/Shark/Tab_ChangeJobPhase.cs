/*
 * Reads two integer lists, three integers, another integer list and a name per row; ID comes from
 * GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ChangeJobPhase : TableRow<Tab_ChangeJobPhase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AttrIDList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int DictID { get; private set; }
        public int EndMissionID { get; private set; }
        public int ItemID { get; private set; }
        public List<int> MissionList { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // AttrIDList and AttrValueList are read as separate lists, so equal lengths are not
            // enforced here.
            AttrIDList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            DictID = line.ReadInt();
            EndMissionID = line.ReadInt();
            ItemID = line.ReadInt();
            // MissionList is read independently of EndMissionID, and no check here ties the two
            // together.
            MissionList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
        }
    }
}
