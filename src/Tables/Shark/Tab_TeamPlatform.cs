/*
 * Parses one team platform row from fourteen columns in a fixed order: flags, a scene id, two
 * default bounds, two level limits, a name, two int time lists and an open type. Every read is
 * positional, so the order here must match the line's column layout exactly.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_TeamPlatform : TableRow<Tab_TeamPlatform>
    {
        public int ClassID { get; private set; }
        public bool ContainChild { get; private set; }
        public int CopySceneID { get; private set; }
        public int DefaultMax { get; private set; }
        public int DefaultMin { get; private set; }
        public List<int> EndTimeList { get; private set; }
        public bool IsShowAddHp { get; private set; }
        public int LowLevelTips { get; private set; }
        public int MaxLevelLimit { get; private set; }
        public int MinLevelLimit { get; private set; }
        public string Name { get; private set; }
        public List<int> OpenTimeList { get; private set; }
        public int OpenType { get; private set; }
        public int TimeLimitID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ClassID = line.ReadInt();
            ContainChild = line.ReadBool();
            CopySceneID = line.ReadInt();
            // DefaultMax and MaxLevelLimit are each read before their min partners; swapping
            // either pair would invert that range without a type error.
            DefaultMax = line.ReadInt();
            DefaultMin = line.ReadInt();
            EndTimeList = line.ReadList(line.ReadInt);
            IsShowAddHp = line.ReadBool();
            LowLevelTips = line.ReadInt();
            MaxLevelLimit = line.ReadInt();
            MinLevelLimit = line.ReadInt();
            Name = line.ReadString();
            // OpenTimeList and EndTimeList are separate lists; nothing here makes their lengths
            // match.
            OpenTimeList = line.ReadList(line.ReadInt);
            OpenType = line.ReadInt();
            TimeLimitID = line.ReadInt();
        }
    }
}
