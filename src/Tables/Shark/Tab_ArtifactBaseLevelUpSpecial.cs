/*
 * Reads one integer list and one integer per row; Id comes from GetId on the base row, not from a
 * column read here.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ArtifactBaseLevelUpSpecial : TableRow<Tab_ArtifactBaseLevelUpSpecial>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> AttrValueList { get; private set; }
        public int Exp { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrValueList = line.ReadList(line.ReadInt);
            Exp = line.ReadInt();
        }
    }
}
