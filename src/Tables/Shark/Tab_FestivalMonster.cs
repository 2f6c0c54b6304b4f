/*
 * Row type carrying a single float, ActivityTime, the only value ReadColumns reads.
 */
namespace Shark
{
    public class Tab_FestivalMonster : TableRow<Tab_FestivalMonster>
    {
        public float ActivityTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityTime = line.ReadFloat();
        }
    }
}
