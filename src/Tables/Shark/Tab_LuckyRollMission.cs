/*
 * Row type with a key from GetId and a single integer, ScoreLimit, the only column ReadColumns
 * reads.
 */
namespace Shark
{
    public class Tab_LuckyRollMission : TableRow<Tab_LuckyRollMission>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ScoreLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ScoreLimit = line.ReadInt();
        }
    }
}
