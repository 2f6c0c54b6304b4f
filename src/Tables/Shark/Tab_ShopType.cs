/*
 * Reads one row with a binding flag and then a name string; no ID accessor is defined.
 */
namespace Shark
{
    public class Tab_ShopType : TableRow<Tab_ShopType>
    {
        public bool IsBinding { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            IsBinding = line.ReadBool();
            Name = line.ReadString();
        }
    }
}
