/*
 * Holds one row whose only column is a list of integers; ReadColumns passes ReadInt as the reader
 * for each list element.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ParamCollectionPublic : TableRow<Tab_ParamCollectionPublic>
    {
        public List<int> ParamList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ParamList = line.ReadList(line.ReadInt);
        }
    }
}
