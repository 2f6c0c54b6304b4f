/*
 * Holds attribute id and value lists and a star count, read in that order, with ID taken from the
 * base row's GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarAttribute : TableRow<Tab_StarAttribute>
    {
        public int ID
        {
            get { return GetId(); }
        }

        /// <summary>
        /// Paired by index with AttrValueList; both hold integers.
        /// </summary>
        public List<int> AttrIDList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int StarNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIDList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            StarNum = line.ReadInt();
        }
    }
}
