/*
 * Row type holding an attribute value and a client level-up rate as floats, then a fail level, an
 * item count and id, and a money cost and type as ints. ItemCount comes before ItemId in the read
 * order, so the columns must follow that order too.
 */
namespace Shark
{
    public class Tab_EquipZhuHun : TableRow<Tab_EquipZhuHun>
    {
        public float AttrValue { get; private set; }
        public float ClientLevelUpRate { get; private set; }
        public int FailLevel { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }
        public int MoneyCost { get; private set; }
        public int MoneyType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrValue = line.ReadFloat();
            ClientLevelUpRate = line.ReadFloat();
            FailLevel = line.ReadInt();
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
            MoneyCost = line.ReadInt();
            MoneyType = line.ReadInt();
        }
    }
}
