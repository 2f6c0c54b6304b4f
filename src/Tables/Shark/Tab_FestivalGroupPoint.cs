/*
 * Row type with one float, ActivityTime, the only value ReadColumns reads.
 */
namespace Shark
{
    public class Tab_FestivalGroupPoint : TableRow<Tab_FestivalGroupPoint>
    {
        public float ActivityTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityTime = line.ReadFloat();
        }
    }
}
