/*
 * Maps a row, keyed by GetId, to a string label list, a label string id, two ints MFID_A and
 * MFID_S, a name and a sprite.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_TianDaoShengYuan : TableRow<Tab_TianDaoShengYuan>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<string> LabelList { get; private set; }
        public int LabelStrId { get; private set; }
        public int MFID_A { get; private set; }
        public int MFID_S { get; private set; }
        public string Name { get; private set; }
        public string Sprite { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // LabelList uses ReadString as its element reader, so its items stay strings rather
            // than ids.
            LabelList = line.ReadList(line.ReadString);
            LabelStrId = line.ReadInt();
            MFID_A = line.ReadInt();
            MFID_S = line.ReadInt();
            Name = line.ReadString();
            Sprite = line.ReadString();
        }
    }
}
