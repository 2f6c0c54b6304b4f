/*
 * Reads a row of DropDescID, two int lists and SumItem, in that order; ID comes from GetId, not
 * from ReadColumns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CollectActivity : TableRow<Tab_CollectActivity>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int DropDescID { get; private set; }
        /// <summary>
        /// ShowItemIDList and ShowItemNumList are read independently, so each list's length is
        /// whatever its own column holds.
        /// </summary>
        public List<int> ShowItemIDList { get; private set; }
        public List<int> ShowItemNumList { get; private set; }
        public int SumItem { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DropDescID = line.ReadInt();
            ShowItemIDList = line.ReadList(line.ReadInt);
            ShowItemNumList = line.ReadList(line.ReadInt);
            SumItem = line.ReadInt();
        }
    }
}
