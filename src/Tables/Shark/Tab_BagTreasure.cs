/*
 * Reads a row of an integer, a boolean and three integer lists; ID is derived through GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_BagTreasure : TableRow<Tab_BagTreasure>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int BagType { get; private set; }
        public bool IsBanding { get; private set; }
        public List<int> ItemList { get; private set; }
        public List<int> ItemNumList { get; private set; }
        public List<int> ParamList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BagType = line.ReadInt();
            // IsBanding is the only boolean column, read with ReadBool between the integer and the
            // lists.
            IsBanding = line.ReadBool();
            // ItemList, ItemNumList and ParamList are read as three separate lists whose lengths
            // are independent.
            ItemList = line.ReadList(line.ReadInt);
            ItemNumList = line.ReadList(line.ReadInt);
            ParamList = line.ReadList(line.ReadInt);
        }
    }
}
