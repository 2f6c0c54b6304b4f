/*
 * Loads one row with two parallel attribute column groups, each made of an ID, a max, a min, a
 * power value and a plain value, followed by flags, random ids, requirements and a section id.
 * ReadColumns consumes twenty-one columns in a fixed order, and the key comes from GetId rather
 * than from a column. Attribute2 is read in full on every row; nothing here checks IsDoubleAttr
 * while parsing.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarmapBase : TableRow<Tab_StarmapBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int Attribute1ID { get; private set; }
        public int Attribute1MaxValue { get; private set; }
        public int Attribute1MinValue { get; private set; }
        public int Attribute1PowerValue { get; private set; }
        public int Attribute1Value { get; private set; }
        public int Attribute2ID { get; private set; }
        public int Attribute2MaxValue { get; private set; }
        public int Attribute2MinValue { get; private set; }
        public int Attribute2PowerValue { get; private set; }
        public int Attribute2Value { get; private set; }
        public bool IsBattle { get; private set; }
        public bool IsDoubleAttr { get; private set; }
        public string Name { get; private set; }
        public int NormalRandomID { get; private set; }
        public int PowerMax { get; private set; }
        public int PowerRandomID { get; private set; }
        public int Quality { get; private set; }
        public List<int> RequireIDList { get; private set; }
        public int RequireNum { get; private set; }
        public int SectionID { get; private set; }
        public string Tips { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Within each group the order is ID, MaxValue, MinValue, PowerValue, Value, so the max
            // column sits before the min column; swapping those reads would invert the range.
            Attribute1ID = line.ReadInt();
            Attribute1MaxValue = line.ReadInt();
            Attribute1MinValue = line.ReadInt();
            Attribute1PowerValue = line.ReadInt();
            Attribute1Value = line.ReadInt();
            Attribute2ID = line.ReadInt();
            Attribute2MaxValue = line.ReadInt();
            Attribute2MinValue = line.ReadInt();
            Attribute2PowerValue = line.ReadInt();
            Attribute2Value = line.ReadInt();
            IsBattle = line.ReadBool();
            IsDoubleAttr = line.ReadBool();
            Name = line.ReadString();
            NormalRandomID = line.ReadInt();
            PowerMax = line.ReadInt();
            PowerRandomID = line.ReadInt();
            Quality = line.ReadInt();
            // RequireIDList and RequireNum are read independently; nothing here ties the count to
            // the list length.
            RequireIDList = line.ReadList(line.ReadInt);
            RequireNum = line.ReadInt();
            SectionID = line.ReadInt();
            Tips = line.ReadString();
        }
    }
}
