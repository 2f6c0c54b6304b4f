/*
 * Holds one row of four integer columns, an item ID and count plus a requirement type and value,
 * which ReadColumns fills in that order.
 */
namespace Shark
{
    public class Tab_PackageUnlock : TableRow<Tab_PackageUnlock>
    {
        public int ItemID { get; private set; }
        public int ItemNum { get; private set; }
        public int RequireType { get; private set; }
        public int RequireValue { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemID = line.ReadInt();
            ItemNum = line.ReadInt();
            RequireType = line.ReadInt();
            RequireValue = line.ReadInt();
        }
    }
}
