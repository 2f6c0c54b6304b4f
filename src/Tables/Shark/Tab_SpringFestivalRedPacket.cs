/*
 * One reward row: integer award, time and level fields, a name, two parameters, and two lists of
 * shown items and their counts, read in column order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_SpringFestivalRedPacket : TableRow<Tab_SpringFestivalRedPacket>
    {
        public int AwardIdex { get; private set; }
        public int GetTime { get; private set; }
        public int LevelConsum { get; private set; }
        public int LevelLimit { get; private set; }
        public string Name { get; private set; }
        public int Parm { get; private set; }
        public int ParmSec { get; private set; }
        /// <summary>
        /// ShowItemList and ShowItemNumList are paired by position but read separately, so equal
        /// lengths are up to the data.
        /// </summary>
        public List<int> ShowItemList { get; private set; }
        public List<int> ShowItemNumList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AwardIdex = line.ReadInt();
            GetTime = line.ReadInt();
            LevelConsum = line.ReadInt();
            LevelLimit = line.ReadInt();
            Name = line.ReadString();
            Parm = line.ReadInt();
            ParmSec = line.ReadInt();
            ShowItemList = line.ReadList(line.ReadInt);
            ShowItemNumList = line.ReadList(line.ReadInt);
        }
    }
}
