/*
 * Reads six integers and a name per row; the setters are private, so ReadColumns is the only
 * writer.
 */
namespace Shark
{
    public class Tab_JingXiXianGouBase : TableRow<Tab_JingXiXianGouBase>
    {
        public int Discount { get; private set; }
        public int FlagId { get; private set; }
        public int OriginPrice { get; private set; }
        public int Price { get; private set; }
        public int RewardCount { get; private set; }
        public int RewardItemId { get; private set; }
        public string RewardName { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Price, OriginPrice and Discount are read as separate columns; nothing here derives
            // one from the others or checks that they agree.
            Discount = line.ReadInt();
            FlagId = line.ReadInt();
            OriginPrice = line.ReadInt();
            Price = line.ReadInt();
            RewardCount = line.ReadInt();
            RewardItemId = line.ReadInt();
            RewardName = line.ReadString();
        }
    }
}
