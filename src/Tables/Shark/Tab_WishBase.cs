/*
 * Reads an AwardMoney int followed by an int ConsumMoneyList whose length is set by the data.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_WishBase : TableRow<Tab_WishBase>
    {
        public int AwardMoney { get; private set; }
        public List<int> ConsumMoneyList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AwardMoney = line.ReadInt();
            ConsumMoneyList = line.ReadList(line.ReadInt);
        }
    }
}
