/*
 * Holds one table row with two integer columns, DicId and ScoreLimit, plus the row id that the
 * base row supplies through GetId.
 */
namespace Shark
{
    public class Tab_XianYuQmlh : TableRow<Tab_XianYuQmlh>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int DicId { get; private set; }
        public int ScoreLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DicId = line.ReadInt();
            ScoreLimit = line.ReadInt();
        }
    }
}
