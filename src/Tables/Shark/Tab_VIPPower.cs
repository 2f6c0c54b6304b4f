/*
 * Reads a row, keyed by GetId, with an Exp value and four string ids for start and end states, in
 * the order of their names.
 */
namespace Shark
{
    public class Tab_VIPPower : TableRow<Tab_VIPPower>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int EndStrID { get; private set; }
        public int Exp { get; private set; }
        public int NoEndStrID { get; private set; }
        public int NoStartStrID { get; private set; }
        public int StartStrID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // EndStrID is read first and StartStrID last, which matches the alphabetical order of
            // the names.
            EndStrID = line.ReadInt();
            Exp = line.ReadInt();
            NoEndStrID = line.ReadInt();
            NoStartStrID = line.ReadInt();
            StartStrID = line.ReadInt();
        }
    }
}
