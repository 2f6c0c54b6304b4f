/*
 * Reads Index, ItemID and ItemNum as integers in that order; Index is a column of its own,
 * separate from the ID that GetId supplies.
 */
namespace Shark
{
    public class Tab_SignTotalReward : TableRow<Tab_SignTotalReward>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int Index { get; private set; }
        public int ItemID { get; private set; }
        public int ItemNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Index = line.ReadInt();
            ItemID = line.ReadInt();
            ItemNum = line.ReadInt();
        }
    }
}
