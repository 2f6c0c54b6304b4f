/*
 * Holds one row with a level range and a string dictionary ID.
 */
namespace Shark
{
    public class Tab_PlayMethodBroadcast : TableRow<Tab_PlayMethodBroadcast>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int MaxLvl { get; private set; }
        public int MinLvl { get; private set; }
        public int StrDic { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // MaxLvl is read before MinLvl because that is the column order; the two values are
            // not checked against each other.
            MaxLvl = line.ReadInt();
            MinLvl = line.ReadInt();
            StrDic = line.ReadInt();
        }
    }
}
