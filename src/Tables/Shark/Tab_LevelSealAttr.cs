/*
 * Reads two integer lists and an Exp integer per row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_LevelSealAttr : TableRow<Tab_LevelSealAttr>
    {
        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int Exp { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // AttrIdList and AttrValueList are read separately and are not checked for equal
            // length.
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            Exp = line.ReadInt();
        }
    }
}
