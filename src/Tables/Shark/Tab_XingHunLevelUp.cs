/*
 * Reads one level-up row: two integer lists, a float EXP and three integers, with the row ID taken
 * from the base row's GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingHunLevelUp : TableRow<Tab_XingHunLevelUp>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public float EXP { get; private set; }
        public int Icon { get; private set; }
        public int Step { get; private set; }
        public int SubLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            // EXP is the only float column and is read with ReadFloat; the Icon column after it is
            // an integer, not a string.
            EXP = line.ReadFloat();
            Icon = line.ReadInt();
            Step = line.ReadInt();
            SubLevel = line.ReadInt();
        }
    }
}
