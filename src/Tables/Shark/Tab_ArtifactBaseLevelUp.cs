/*
 * Reads a row of two integer lists, AttrIdList and AttrValueList, followed by a cost count and a
 * cost item id.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ArtifactBaseLevelUp : TableRow<Tab_ArtifactBaseLevelUp>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int CostItemCount { get; private set; }
        public int CostItemId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The two lists are read independently, and no count ties their lengths together here.
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            CostItemCount = line.ReadInt();
            CostItemId = line.ReadInt();
        }
    }
}
