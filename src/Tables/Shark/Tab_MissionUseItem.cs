/*
 * Row type with a single integer column, ItemID, read by ReadColumns.
 */
namespace Shark
{
    public class Tab_MissionUseItem : TableRow<Tab_MissionUseItem>
    {
        public int ItemID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemID = line.ReadInt();
        }
    }
}
