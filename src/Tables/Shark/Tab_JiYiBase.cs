/*
 * Reads three integer columns per row in the order LimitFinger, QuestCount, Time; every setter is
 * private.
 */
namespace Shark
{
    public class Tab_JiYiBase : TableRow<Tab_JiYiBase>
    {
        public int LimitFinger { get; private set; }
        public int QuestCount { get; private set; }
        public int Time { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            LimitFinger = line.ReadInt();
            QuestCount = line.ReadInt();
            Time = line.ReadInt();
        }
    }
}
