/*
 * Row type with ScoreLimit and ShowItemId ints read in that order. ID is not a column but comes
 * from GetId().
 */
namespace Shark
{
    public class Tab_FestivalCarnivalMission : TableRow<Tab_FestivalCarnivalMission>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ScoreLimit { get; private set; }
        public int ShowItemId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ScoreLimit = line.ReadInt();
            ShowItemId = line.ReadInt();
        }
    }
}
