/*
 * Row type for MingGe entries: two integer attribute lists, a name, and the count and id of the
 * needed item, read in that order by ReadColumns. It has no ID property of its own.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MingGeBase : TableRow<Tab_MingGeBase>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public string Name { get; private set; }
        public int NeedItemCount { get; private set; }
        public int NeedItemId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
            NeedItemCount = line.ReadInt();
            NeedItemId = line.ReadInt();
        }
    }
}
