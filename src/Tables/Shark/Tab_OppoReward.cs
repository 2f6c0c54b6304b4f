/*
 * Row type with a single integer column, PacketId, read by ReadColumns.
 */
namespace Shark
{
    public class Tab_OppoReward : TableRow<Tab_OppoReward>
    {
        public int PacketId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            PacketId = line.ReadInt();
        }
    }
}
