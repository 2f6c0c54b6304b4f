/*
 * Row type keyed through GetId whose only column, OptionList, is read as an integer list.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_OptionType : TableRow<Tab_OptionType>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> OptionList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            OptionList = line.ReadList(line.ReadInt);
        }
    }
}
