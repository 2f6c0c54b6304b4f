/*
 * Row type holding three integers, DefaultAttrValue, ItemCount and ItemId, which ReadColumns reads
 * from consecutive columns in exactly that order.
 */
namespace Shark
{
    public class Tab_LingBaoQiLing : TableRow<Tab_LingBaoQiLing>
    {
        public int DefaultAttrValue { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DefaultAttrValue = line.ReadInt();
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
        }
    }
}
