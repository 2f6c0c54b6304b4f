/*
 * One shop item row: a purchase limit, a currency type, a description, an item id, a sale time and
 * a price, read in column order, with ID taken from GetId rather than from a column.
 */
namespace Shark
{
    public class Tab_ShopItem : TableRow<Tab_ShopItem>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int BuyLimitOnce { get; private set; }
        public int GoldType { get; private set; }
        public string ItemDesc { get; private set; }
        public int ItemID { get; private set; }
        public int OnSaleTime { get; private set; }
        public int PayGold { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BuyLimitOnce = line.ReadInt();
            GoldType = line.ReadInt();
            ItemDesc = line.ReadString();
            ItemID = line.ReadInt();
            OnSaleTime = line.ReadInt();
            PayGold = line.ReadInt();
        }
    }
}
