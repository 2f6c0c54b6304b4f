/*
 * Holds one row of MoneyNum, a Name string and StrId, read in that order, with the ID supplied by
 * the base row's GetId.
 */
namespace Shark
{
    public class Tab_YueKa : TableRow<Tab_YueKa>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int MoneyNum { get; private set; }
        public string Name { get; private set; }
        public int StrId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MoneyNum = line.ReadInt();
            Name = line.ReadString();
            StrId = line.ReadInt();
        }
    }
}
