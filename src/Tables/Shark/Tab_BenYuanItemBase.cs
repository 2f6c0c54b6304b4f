/*
 * Reads fifteen columns per row: two integer lists first, then integers interleaved with four
 * strings, each assigned in declaration order. The row has no ID property; every value is set once
 * in ReadColumns and exposed read-only through private setters.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_BenYuanItemBase : TableRow<Tab_BenYuanItemBase>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int Component { get; private set; }
        public int DoubleCost { get; private set; }
        public string DropModle { get; private set; }
        public int Exp { get; private set; }
        public int GetPathID { get; private set; }
        public string Icon { get; private set; }
        public string ItemDesc { get; private set; }
        public int MaxLevel { get; private set; }
        public string Name { get; private set; }
        public int Quality { get; private set; }
        public int SellPrice { get; private set; }
        public int StarCount { get; private set; }
        public int Step { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The attribute lists are read independently, so their lengths are not checked against
            // each other here.
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            Component = line.ReadInt();
            DoubleCost = line.ReadInt();
            DropModle = line.ReadString();
            Exp = line.ReadInt();
            GetPathID = line.ReadInt();
            // Icon and ItemDesc are adjacent string columns, so swapping their reads would still
            // compile and would silently exchange the values.
            Icon = line.ReadString();
            ItemDesc = line.ReadString();
            MaxLevel = line.ReadInt();
            Name = line.ReadString();
            Quality = line.ReadInt();
            SellPrice = line.ReadInt();
            StarCount = line.ReadInt();
            Step = line.ReadInt();
        }
    }
}
