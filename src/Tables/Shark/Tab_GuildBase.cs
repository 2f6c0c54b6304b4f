/*
 * Holds five integer columns of one row, assigned once by ReadColumns since every setter is
 * private.
 */
namespace Shark
{
    public class Tab_GuildBase : TableRow<Tab_GuildBase>
    {
        public int CostMoney { get; private set; }
        public int CostType { get; private set; }
        public int HighUpKeepLimit { get; private set; }
        public int HighUpKeepMoney { get; private set; }
        public int UpKeepMoney { get; private set; }

        /// <summary>
        /// The order of reads must match the column order; nothing here checks ranges, so zero or
        /// negative values pass straight through.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            CostMoney = line.ReadInt();
            CostType = line.ReadInt();
            HighUpKeepLimit = line.ReadInt();
            HighUpKeepMoney = line.ReadInt();
            UpKeepMoney = line.ReadInt();
        }
    }
}
