/*
 * Reads two integers and then a name per row into private-set properties, with the name as the
 * last column. ID is supplied by GetId from the base row.
 */
namespace Shark
{
    public class Tab_AuctionItem : TableRow<Tab_AuctionItem>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int AuctionClass { get; private set; }
        public int AuctionType { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AuctionClass = line.ReadInt();
            AuctionType = line.ReadInt();
            Name = line.ReadString();
        }
    }
}
