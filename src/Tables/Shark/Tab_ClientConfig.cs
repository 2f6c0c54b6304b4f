/*
 * Reads a two-column row, an int Param followed by a string StringParam, in that fixed order.
 */
namespace Shark
{
    public class Tab_ClientConfig : TableRow<Tab_ClientConfig>
    {
        public int Param { get; private set; }
        public string StringParam { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Param = line.ReadInt();
            StringParam = line.ReadString();
        }
    }
}
