/*
 * Row type with twenty-five columns. It holds Area and Height floats, a CharModelID, a DelDict,
 * default, finished, player and self effect ids, init and finish animation ids, an icon path and
 * name, three bool flags, a LevelLimit with LimitIndex and LimitNum, the P-prefixed PLifeTime,
 * PShowInChat and PStrId, an int ParamList, a ProgressBase, and Type and subtype ints. Id comes
 * from GetId().
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GroupPoint : TableRow<Tab_GroupPoint>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public float Area { get; private set; }
        public int CharModelID { get; private set; }
        public int DefaultEffectID { get; private set; }
        public int DelDict { get; private set; }
        public int FinishAnimId { get; private set; }
        public int FinishedEffectID { get; private set; }
        public float Height { get; private set; }
        public string IconPath { get; private set; }
        public int InitAnimId { get; private set; }
        public bool IsNeedClick { get; private set; }
        public bool IsOnlyClient { get; private set; }
        public bool IsShowNameBoard { get; private set; }
        public int LevelLimit { get; private set; }
        public int LimitIndex { get; private set; }
        public int LimitNum { get; private set; }
        public string Name { get; private set; }
        public float PLifeTime { get; private set; }
        public bool PShowInChat { get; private set; }
        public int PStrId { get; private set; }
        public List<int> ParamList { get; private set; }
        public int PlayerEffectId { get; private set; }
        public int ProgressBase { get; private set; }
        public int SelfEffectId { get; private set; }
        public int Type { get; private set; }
        public int subtype { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The reads follow the property declaration order exactly, including ParamList between
            // PStrId and PlayerEffectId and subtype last. The source columns must therefore be in
            // that same sequence.
            Area = line.ReadFloat();
            CharModelID = line.ReadInt();
            DefaultEffectID = line.ReadInt();
            DelDict = line.ReadInt();
            FinishAnimId = line.ReadInt();
            FinishedEffectID = line.ReadInt();
            Height = line.ReadFloat();
            IconPath = line.ReadString();
            InitAnimId = line.ReadInt();
            // Three bools follow InitAnimId back to back, and only their position separates
            // IsNeedClick, IsOnlyClient and IsShowNameBoard.
            IsNeedClick = line.ReadBool();
            IsOnlyClient = line.ReadBool();
            IsShowNameBoard = line.ReadBool();
            LevelLimit = line.ReadInt();
            LimitIndex = line.ReadInt();
            LimitNum = line.ReadInt();
            Name = line.ReadString();
            PLifeTime = line.ReadFloat();
            PShowInChat = line.ReadBool();
            PStrId = line.ReadInt();
            ParamList = line.ReadList(line.ReadInt);
            PlayerEffectId = line.ReadInt();
            ProgressBase = line.ReadInt();
            SelfEffectId = line.ReadInt();
            Type = line.ReadInt();
            subtype = line.ReadInt();
        }
    }
}
