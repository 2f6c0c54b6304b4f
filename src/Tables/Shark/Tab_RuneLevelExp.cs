/*
 * Holds one row whose only column is a list of integer values named QualityList.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RuneLevelExp : TableRow<Tab_RuneLevelExp>
    {
        public List<int> QualityList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            QualityList = line.ReadList(line.ReadInt);
        }
    }
}
