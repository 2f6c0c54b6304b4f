/*
 * Row type with Desc2Func and Desc3Func strings, an int FakeObjIDList, a FuncClass, FuncIcon,
 * FuncName, FuncSpeaker and FunctionName strings, a FuncIntroduce int, a MissionID, a PassIndex
 * and an UnlockType, all read in declaration order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_FunctionPrepare : TableRow<Tab_FunctionPrepare>
    {
        public string Desc2Func { get; private set; }
        public string Desc3Func { get; private set; }
        public List<int> FakeObjIDList { get; private set; }
        public int FuncClass { get; private set; }
        public string FuncIcon { get; private set; }
        public int FuncIntroduce { get; private set; }
        public string FuncName { get; private set; }
        public string FuncSpeaker { get; private set; }
        public string FunctionName { get; private set; }
        public int MissionID { get; private set; }
        public int PassIndex { get; private set; }
        public int UnlockType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Six of the twelve columns are strings, several of them adjacent. Reordering two
            // adjacent string reads would put text into the wrong property with no type difference
            // to show it.
            Desc2Func = line.ReadString();
            Desc3Func = line.ReadString();
            FakeObjIDList = line.ReadList(line.ReadInt);
            FuncClass = line.ReadInt();
            FuncIcon = line.ReadString();
            FuncIntroduce = line.ReadInt();
            FuncName = line.ReadString();
            FuncSpeaker = line.ReadString();
            FunctionName = line.ReadString();
            MissionID = line.ReadInt();
            PassIndex = line.ReadInt();
            UnlockType = line.ReadInt();
        }
    }
}
