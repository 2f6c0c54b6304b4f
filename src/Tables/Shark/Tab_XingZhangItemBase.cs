/*
 * Reads one item row of fourteen columns in alphabetical order of the property names: four integer
 * lists forming two id-and-value pairs, seven integers and three strings.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingZhangItemBase : TableRow<Tab_XingZhangItemBase>
    {
        public List<int> BaseAttrIdList { get; private set; }
        public List<int> BaseAttrValueList { get; private set; }
        public int Component { get; private set; }
        public int Exp { get; private set; }
        public int GetPathID { get; private set; }
        public string Icon { get; private set; }
        public string ItemDesc { get; private set; }
        public int Level { get; private set; }
        public int MaxLevel { get; private set; }
        public string Name { get; private set; }
        public int Quality { get; private set; }
        public List<int> SpecialAttrIdList { get; private set; }
        public List<int> SpecialAttrValueList { get; private set; }
        public int Step { get; private set; }

        /// <summary>
        /// The base and special attribute lists are read as four separate lists, and nothing here
        /// checks that each id list matches its value list in length.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            BaseAttrIdList = line.ReadList(line.ReadInt);
            BaseAttrValueList = line.ReadList(line.ReadInt);
            Component = line.ReadInt();
            Exp = line.ReadInt();
            GetPathID = line.ReadInt();
            Icon = line.ReadString();
            ItemDesc = line.ReadString();
            Level = line.ReadInt();
            MaxLevel = line.ReadInt();
            Name = line.ReadString();
            Quality = line.ReadInt();
            // The special lists come after Quality and before Step because the columns follow name
            // order, so they are not next to the base lists.
            SpecialAttrIdList = line.ReadList(line.ReadInt);
            SpecialAttrValueList = line.ReadList(line.ReadInt);
            Step = line.ReadInt();
        }
    }
}
