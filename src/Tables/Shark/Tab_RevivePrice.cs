/*
 * Holds one revive price row made of three integer lists: prices, price ranges and price types.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RevivePrice : TableRow<Tab_RevivePrice>
    {
        public List<int> PriceList { get; private set; }
        public List<int> PriceRangeList { get; private set; }
        public List<int> PriceTypeList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The lists are read one after another, and their lengths are not compared.
            PriceList = line.ReadList(line.ReadInt);
            PriceRangeList = line.ReadList(line.ReadInt);
            PriceTypeList = line.ReadList(line.ReadInt);
        }
    }
}
