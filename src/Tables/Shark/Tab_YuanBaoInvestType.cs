/*
 * Holds one row of three integers, MoneyConsum, MoneyNum and Type, read in that order; the ID
 * comes from the base row.
 */
namespace Shark
{
    public class Tab_YuanBaoInvestType : TableRow<Tab_YuanBaoInvestType>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int MoneyConsum { get; private set; }
        public int MoneyNum { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MoneyConsum = line.ReadInt();
            MoneyNum = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
