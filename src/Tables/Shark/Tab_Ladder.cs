/*
 * Reads nineteen columns of one row in two mirrored groups, one with a D prefix and one with an S
 * prefix, each holding two integers, an item list pair and two further ints, plus shared integers
 * and three strings; ID comes from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_Ladder : TableRow<Tab_Ladder>
    {
        /// <summary>
        /// Supplied by GetId, not read as a column.
        /// </summary>
        public int ID
        {
            get { return GetId(); }
        }

        public int DBangYin { get; private set; }
        public int DBangYuan { get; private set; }
        public List<int> DIdItemCountList { get; private set; }
        public List<int> DIdItemList { get; private set; }
        public int DIdShenQi { get; private set; }
        public int DescStrId { get; private set; }
        public int DidShenQiShowId { get; private set; }
        public int JiFen { get; private set; }
        public int JiFenReward { get; private set; }
        public string Name { get; private set; }
        public string RankBg { get; private set; }
        public string RankIcon { get; private set; }
        public int SBangYin { get; private set; }
        public int SBangYuan { get; private set; }
        public List<int> SIdItemCountList { get; private set; }
        public List<int> SIdItemList { get; private set; }
        public int SIdShenQi { get; private set; }
        public int SIdShenQiShowId { get; private set; }
        public int ShenQiLevel { get; private set; }

        /// <summary>
        /// Reads follow column order, not group order: DescStrId is read between DIdShenQi and
        /// DidShenQiShowId, so the two groups are not read identically.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            DBangYin = line.ReadInt();
            DBangYuan = line.ReadInt();
            // The count list is read before its item list here and in the S group; the two lists
            // of each pair are not checked for equal length.
            DIdItemCountList = line.ReadList(line.ReadInt);
            DIdItemList = line.ReadList(line.ReadInt);
            DIdShenQi = line.ReadInt();
            DescStrId = line.ReadInt();
            DidShenQiShowId = line.ReadInt();
            JiFen = line.ReadInt();
            JiFenReward = line.ReadInt();
            Name = line.ReadString();
            RankBg = line.ReadString();
            RankIcon = line.ReadString();
            SBangYin = line.ReadInt();
            SBangYuan = line.ReadInt();
            // Mirrors the D group reads, count list first.
            SIdItemCountList = line.ReadList(line.ReadInt);
            SIdItemList = line.ReadList(line.ReadInt);
            SIdShenQi = line.ReadInt();
            SIdShenQiShowId = line.ReadInt();
            ShenQiLevel = line.ReadInt();
        }
    }
}
