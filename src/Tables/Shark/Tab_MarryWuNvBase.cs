/*
 * Row type keyed by GetId that holds three integers, MoneyNum, Num and value, read by ReadColumns
 * from consecutive columns in that order.
 */
namespace Shark
{
    public class Tab_MarryWuNvBase : TableRow<Tab_MarryWuNvBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int MoneyNum { get; private set; }
        public int Num { get; private set; }
        public int value { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MoneyNum = line.ReadInt();
            Num = line.ReadInt();
            value = line.ReadInt();
        }
    }
}
