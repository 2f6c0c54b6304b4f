/*
 * Reads one row mixing integers, a float and two integer lists; each setter is private, so values
 * are set only here.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuildFormationBase : TableRow<Tab_GuildFormationBase>
    {
        public int AttrType { get; private set; }
        public List<int> CostMoneyList { get; private set; }
        public List<int> CostTypeList { get; private set; }
        public int CurrID { get; private set; }
        public int DictID { get; private set; }
        public float PersonAttr { get; private set; }

        /// <summary>
        /// CostMoneyList and CostTypeList come from separate columns, and no check keeps their
        /// lengths equal.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            AttrType = line.ReadInt();
            CostMoneyList = line.ReadList(line.ReadInt);
            CostTypeList = line.ReadList(line.ReadInt);
            CurrID = line.ReadInt();
            DictID = line.ReadInt();
            PersonAttr = line.ReadFloat();
        }
    }
}
