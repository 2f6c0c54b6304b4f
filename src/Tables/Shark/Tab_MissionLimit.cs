/*
 * Row type for mission prerequisites: an IsLoop flag read as a boolean, then four integers for
 * item count, item needed, low level and previous mission, in that column order.
 */
namespace Shark
{
    public class Tab_MissionLimit : TableRow<Tab_MissionLimit>
    {
        public bool IsLoop { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemNeed { get; private set; }
        public int LowLevel { get; private set; }
        public int PreMission { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            IsLoop = line.ReadBool();
            ItemCount = line.ReadInt();
            ItemNeed = line.ReadInt();
            LowLevel = line.ReadInt();
            PreMission = line.ReadInt();
        }
    }
}
