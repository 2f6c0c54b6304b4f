/*
 * Reads an item id, two integer lists and a name per row, with ID from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_KaiFuPaiHang : TableRow<Tab_KaiFuPaiHang>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ItemId { get; private set; }
        public List<int> RecommendList { get; private set; }
        public string RecommendName { get; private set; }
        public List<int> TypeList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The order is int, list, string, list, matching the columns; moving a read shifts the
            // later values.
            ItemId = line.ReadInt();
            RecommendList = line.ReadList(line.ReadInt);
            RecommendName = line.ReadString();
            TypeList = line.ReadList(line.ReadInt);
        }
    }
}
