/*
 * Reads two integer lists and one integer per row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_HuLingBase : TableRow<Tab_HuLingBase>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int MoneyNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // AttrIdList and AttrValueList are separate columns; nothing here makes them equal in
            // length.
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            MoneyNum = line.ReadInt();
        }
    }
}
