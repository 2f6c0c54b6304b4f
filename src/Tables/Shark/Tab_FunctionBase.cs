/*
 * Row type with a float DelayTime, FakeObjId and FuncAtlas ints, several strings (FuncIcon,
 * FuncName, FunctionName, MovePath, SpriteName, UIName), three bool flags, a LockedTipsID, a
 * StrId, and UnlockType plus UnlockParam. ID comes from the base GetId(), and the rest are read in
 * declaration order.
 */
namespace Shark
{
    public class Tab_FunctionBase : TableRow<Tab_FunctionBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public float DelayTime { get; private set; }
        public int FakeObjId { get; private set; }
        public int FuncAtlas { get; private set; }
        public string FuncIcon { get; private set; }
        public string FuncName { get; private set; }
        public string FunctionName { get; private set; }
        public bool IsShowTips { get; private set; }
        public bool IsShowUI { get; private set; }
        public bool IsSunFunc { get; private set; }
        public int LockedTipsID { get; private set; }
        public string MovePath { get; private set; }
        public string SpriteName { get; private set; }
        public int StrId { get; private set; }
        public string UIName { get; private set; }
        public int UnlockParam { get; private set; }
        public int UnlockType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DelayTime = line.ReadFloat();
            FakeObjId = line.ReadInt();
            FuncAtlas = line.ReadInt();
            FuncIcon = line.ReadString();
            // FuncName and FunctionName are distinct string columns read back to back. Swapping
            // these two reads would exchange their values with no type difference to show it.
            FuncName = line.ReadString();
            FunctionName = line.ReadString();
            // Three bools are read in a row, and their position is the only thing that tells
            // IsShowTips, IsShowUI and IsSunFunc apart.
            IsShowTips = line.ReadBool();
            IsShowUI = line.ReadBool();
            IsSunFunc = line.ReadBool();
            LockedTipsID = line.ReadInt();
            MovePath = line.ReadString();
            SpriteName = line.ReadString();
            StrId = line.ReadInt();
            UIName = line.ReadString();
            UnlockParam = line.ReadInt();
            UnlockType = line.ReadInt();
        }
    }
}
