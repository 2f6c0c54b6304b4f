/*
 * Row type for per-level round values. Bind money, boss item count, experience and item count are
 * read as floats, and only the trailing ItemId is read as an integer.
 */
namespace Shark
{
    public class Tab_MissionRoundLevel : TableRow<Tab_MissionRoundLevel>
    {
        public float BindMoney { get; private set; }
        public float BossItemCount { get; private set; }
        public float Exp { get; private set; }
        public float ItemCount { get; private set; }
        public int ItemId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BindMoney = line.ReadFloat();
            BossItemCount = line.ReadFloat();
            Exp = line.ReadFloat();
            ItemCount = line.ReadFloat();
            ItemId = line.ReadInt();
        }
    }
}
