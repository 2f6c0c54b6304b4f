/*
 * Reads a row of two ints, ScoreLimit and then Type, while ID is computed by GetId on each access
 * rather than read from the line.
 */
namespace Shark
{
    public class Tab_DailyRecharge : TableRow<Tab_DailyRecharge>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ScoreLimit { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ScoreLimit = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
