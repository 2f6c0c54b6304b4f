/*
 * Row type with a BaseID, CSLvl, MinLvl and MaxLvl ints, high and low experience amounts, and high
 * and low item id and count lists. ID comes from the base GetId(), and the other ten properties
 * are read in declaration order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_FindRewardClass : TableRow<Tab_FindRewardClass>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int BaseID { get; private set; }
        public int CSLvl { get; private set; }
        public int HighExp { get; private set; }
        public List<int> HighItemCountList { get; private set; }
        public List<int> HighItemIDList { get; private set; }
        public int LowExp { get; private set; }
        public List<int> LowItemCountList { get; private set; }
        public List<int> LowItemIDList { get; private set; }
        public int MaxLvl { get; private set; }
        public int MinLvl { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BaseID = line.ReadInt();
            CSLvl = line.ReadInt();
            HighExp = line.ReadInt();
            // Each count list is read before its id list (HighItemCountList then HighItemIDList,
            // and likewise for Low). Nothing here checks that a count list and its id list have
            // equal length.
            HighItemCountList = line.ReadList(line.ReadInt);
            HighItemIDList = line.ReadList(line.ReadInt);
            LowExp = line.ReadInt();
            LowItemCountList = line.ReadList(line.ReadInt);
            LowItemIDList = line.ReadList(line.ReadInt);
            MaxLvl = line.ReadInt();
            MinLvl = line.ReadInt();
        }
    }
}
