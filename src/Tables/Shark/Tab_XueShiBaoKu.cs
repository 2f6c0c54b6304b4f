/*
 * Reads one row of five columns, including the only boolean in these tables, IsCanMopUp, which is
 * read with ReadBool, and an integer list of item ids.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XueShiBaoKu : TableRow<Tab_XueShiBaoKu>
    {
        public int CopySceneId { get; private set; }
        public bool IsCanMopUp { get; private set; }
        public List<int> ItemIDList { get; private set; }
        public int LvlLimit { get; private set; }
        public int TeamPlatformId { get; private set; }

        /// <summary>
        /// The bool column is second, between two integer columns, so the order of the reads must
        /// stay as it is.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            CopySceneId = line.ReadInt();
            IsCanMopUp = line.ReadBool();
            ItemIDList = line.ReadList(line.ReadInt);
            LvlLimit = line.ReadInt();
            TeamPlatformId = line.ReadInt();
        }
    }
}
