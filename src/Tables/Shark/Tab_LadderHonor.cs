/*
 * Reads two integers, two integer lists and HonorNeed per row, with ID from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_LadderHonor : TableRow<Tab_LadderHonor>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int BangYin { get; private set; }
        public int BangYuan { get; private set; }
        public List<int> CountItemList { get; private set; }
        public int HonorNeed { get; private set; }
        public List<int> IdItemList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BangYin = line.ReadInt();
            BangYuan = line.ReadInt();
            // CountItemList and IdItemList are separated by HonorNeed in the column order, so
            // their reads are not adjacent, and their lengths are not compared.
            CountItemList = line.ReadList(line.ReadInt);
            HonorNeed = line.ReadInt();
            IdItemList = line.ReadList(line.ReadInt);
        }
    }
}
