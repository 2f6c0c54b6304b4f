/*
 * Reads an integer, a name and another integer per row. ID comes from GetId, and only this class
 * can set the other properties.
 */
namespace Shark
{
    public class Tab_CardShop : TableRow<Tab_CardShop>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int GoldType { get; private set; }
        public string Name { get; private set; }
        public int PayGold { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GoldType = line.ReadInt();
            Name = line.ReadString();
            PayGold = line.ReadInt();
        }
    }
}
