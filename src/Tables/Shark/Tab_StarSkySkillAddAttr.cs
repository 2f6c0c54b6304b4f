/*
 * Reads two integer lists, attribute ids and then values, paired by index, so equal lengths depend
 * on the data; Id comes from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarSkySkillAddAttr : TableRow<Tab_StarSkySkillAddAttr>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
        }
    }
}
