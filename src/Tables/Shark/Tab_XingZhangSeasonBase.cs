/*
 * Reads one season row: an integer ratio list, the integers EndTime, Info and StartTime, and a Tag
 * string. The Id comes from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingZhangSeasonBase : TableRow<Tab_XingZhangSeasonBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> AttrRatioList { get; private set; }
        public int EndTime { get; private set; }
        public int Info { get; private set; }
        public int StartTime { get; private set; }
        public string Tag { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrRatioList = line.ReadList(line.ReadInt);
            // EndTime is read before StartTime because the columns follow name order; nothing here
            // checks that the start comes before the end.
            EndTime = line.ReadInt();
            Info = line.ReadInt();
            StartTime = line.ReadInt();
            Tag = line.ReadString();
        }
    }
}
