/*
 * One row holding only an integer list, TypeIDList, filled by ReadList with ReadInt as its element
 * reader.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShopClass : TableRow<Tab_ShopClass>
    {
        public List<int> TypeIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            TypeIDList = line.ReadList(line.ReadInt);
        }
    }
}
