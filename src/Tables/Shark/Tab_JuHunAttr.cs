/*
 * Reads nine columns of one row, three integer lists, one float list, a sprite name and four
 * integers, with ID from GetId rather than a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_JuHunAttr : TableRow<Tab_JuHunAttr>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AttrIDList { get; private set; }
        public List<int> AttrValueIncList { get; private set; }
        public List<float> AttrValueIncRangeList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int Exp { get; private set; }
        public string IconSpriteName { get; private set; }
        public int LevelupType { get; private set; }
        public int MaxLevel { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The four lists are read one after another in column order; their lengths are not
            // compared, so pairing them by index is left to the consumer.
            AttrIDList = line.ReadList(line.ReadInt);
            AttrValueIncList = line.ReadList(line.ReadInt);
            // Unlike its neighbours, this list parses its elements with ReadFloat.
            AttrValueIncRangeList = line.ReadList(line.ReadFloat);
            AttrValueList = line.ReadList(line.ReadInt);
            Exp = line.ReadInt();
            IconSpriteName = line.ReadString();
            LevelupType = line.ReadInt();
            MaxLevel = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
