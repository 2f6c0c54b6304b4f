/*
 * Reads one item row in alphabetical order of the property names: two integer lists, five integer
 * scalars and two strings (Icon, Name). The Id comes from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingHunItemBase : TableRow<Tab_XingHunItemBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int Component { get; private set; }
        public int Exp { get; private set; }
        public int GetPathId { get; private set; }
        public string Icon { get; private set; }
        public int MaxLevel { get; private set; }
        public string Name { get; private set; }
        public int Quality { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The attribute id and value lists are read separately, and nothing here checks that
            // they are the same length.
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            Component = line.ReadInt();
            Exp = line.ReadInt();
            GetPathId = line.ReadInt();
            Icon = line.ReadString();
            MaxLevel = line.ReadInt();
            Name = line.ReadString();
            Quality = line.ReadInt();
        }
    }
}
