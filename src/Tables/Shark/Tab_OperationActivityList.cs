/*
 * Row type with three integer columns, a gift type, an opening level and a reward time, read in
 * that order by ReadColumns.
 */
namespace Shark
{
    public class Tab_OperationActivityList : TableRow<Tab_OperationActivityList>
    {
        public int GiftType { get; private set; }
        public int OpenLevel { get; private set; }
        public int RewardTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GiftType = line.ReadInt();
            OpenLevel = line.ReadInt();
            RewardTime = line.ReadInt();
        }
    }
}
