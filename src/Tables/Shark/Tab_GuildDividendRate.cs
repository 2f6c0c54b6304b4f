/*
 * Reads a float followed by an int from each row; the read order has to follow the column order.
 */
namespace Shark
{
    public class Tab_GuildDividendRate : TableRow<Tab_GuildDividendRate>
    {
        public float DividendRate { get; private set; }
        public int HistoryMax { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DividendRate = line.ReadFloat();
            HistoryMax = line.ReadInt();
        }
    }
}
