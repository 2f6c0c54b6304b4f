/*
 * Reads twelve columns per row, assigned in the same order as the properties are declared:
 * integers, three strings and two integer lists. ID is derived through GetId rather than read, and
 * every other property is set only inside ReadColumns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ChangeJobBase : TableRow<Tab_ChangeJobBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int CardFakeObjId { get; private set; }
        public int DictID { get; private set; }
        public int FakeObjId { get; private set; }
        public int FinalPhase { get; private set; }
        public string HeadPic { get; private set; }
        public string MenPaiName { get; private set; }
        public int OpenMissionID { get; private set; }
        public List<int> ParamList { get; private set; }
        public List<int> PhaseList { get; private set; }
        public int SkipMoney { get; private set; }
        public string TargetHeadPic { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CardFakeObjId = line.ReadInt();
            DictID = line.ReadInt();
            FakeObjId = line.ReadInt();
            FinalPhase = line.ReadInt();
            // HeadPic and TargetHeadPic are separate string columns, read at different positions
            // in the row.
            HeadPic = line.ReadString();
            MenPaiName = line.ReadString();
            OpenMissionID = line.ReadInt();
            // ParamList and PhaseList are consecutive list columns read independently, and nothing
            // here relates PhaseList to FinalPhase.
            ParamList = line.ReadList(line.ReadInt);
            PhaseList = line.ReadList(line.ReadInt);
            SkipMoney = line.ReadInt();
            TargetHeadPic = line.ReadString();
            Type = line.ReadInt();
        }
    }
}
