/*
 * Holds one row with a single string column, ShieldStr, read by ReadColumns.
 */
namespace Shark
{
    public class Tab_ShieldString : TableRow<Tab_ShieldString>
    {
        public string ShieldStr { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ShieldStr = line.ReadString();
        }
    }
}
