/*
 * Reads eleven columns per row, assigned in declaration order: strings, floats, integers and one
 * integer list. Id is returned from GetId rather than read from a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CharModel : TableRow<Tab_CharModel>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public string AnimPath { get; private set; }
        public float DamageInfoHeight { get; private set; }
        public List<int> DeyColorList { get; private set; }
        public int FakeObjId { get; private set; }
        public float HeadInfoHeight { get; private set; }
        public string HeadPic { get; private set; }
        public float ModelHeight { get; private set; }
        public float ModelRadius { get; private set; }
        public string Name { get; private set; }
        public string ResPath { get; private set; }
        public float Scale { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnimPath = line.ReadString();
            // Five columns are floats read with ReadFloat, interleaved with integer and string
            // reads, so the type of each Read call must match the column at its position.
            DamageInfoHeight = line.ReadFloat();
            DeyColorList = line.ReadList(line.ReadInt);
            FakeObjId = line.ReadInt();
            HeadInfoHeight = line.ReadFloat();
            HeadPic = line.ReadString();
            // ModelHeight and ModelRadius are adjacent floats, so swapping their reads would still
            // compile and would exchange the values.
            ModelHeight = line.ReadFloat();
            ModelRadius = line.ReadFloat();
            Name = line.ReadString();
            ResPath = line.ReadString();
            Scale = line.ReadFloat();
        }
    }
}
