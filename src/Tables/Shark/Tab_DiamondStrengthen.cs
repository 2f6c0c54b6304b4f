/*
 * Reads two int lists, AttrIdList and AttrNumList, followed by NeedItemId and NeedItemNum as ints.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_DiamondStrengthen : TableRow<Tab_DiamondStrengthen>
    {
        /// <summary>
        /// The lists are read one after the other with no length check, so code that pairs them by
        /// index must handle a shorter AttrNumList.
        /// </summary>
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrNumList { get; private set; }
        public int NeedItemId { get; private set; }
        public int NeedItemNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrNumList = line.ReadList(line.ReadInt);
            NeedItemId = line.ReadInt();
            NeedItemNum = line.ReadInt();
        }
    }
}
