/*
 * Describes one row of the LingBao base table. It exposes the row key through GetId, and
 * ReadColumns fills the attribute lists, display strings and unlock settings from a table line.
 * The setters are private, so ReadColumns is the only place these values change.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_LingBaoBase : TableRow<Tab_LingBaoBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int FakeObjId { get; private set; }
        public string Name { get; private set; }
        public string NameSprite { get; private set; }
        public int Type { get; private set; }
        public int UnlockParam { get; private set; }
        public int UnlockParamSec { get; private set; }
        public int UnlockType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Each ReadList call is given line.ReadInt as its element reader, so both attribute
            // lists are read from their own columns as integer lists.
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            FakeObjId = line.ReadInt();
            Name = line.ReadString();
            NameSprite = line.ReadString();
            Type = line.ReadInt();
            UnlockParam = line.ReadInt();
            UnlockParamSec = line.ReadInt();
            UnlockType = line.ReadInt();
        }
    }
}
