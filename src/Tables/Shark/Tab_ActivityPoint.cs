/*
 * Reads one row of five integer columns into read-only properties; ID is not stored but taken from
 * the base row through GetId.
 */
namespace Shark
{
    public class Tab_ActivityPoint : TableRow<Tab_ActivityPoint>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int MaxLevel { get; private set; }
        public int MinLevel { get; private set; }
        public int RewardCount { get; private set; }
        public int RewardID { get; private set; }
        public int RewardPoint { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The reads take no column index, so this order alone decides which column lands in
            // which property.
            MaxLevel = line.ReadInt();
            MinLevel = line.ReadInt();
            RewardCount = line.ReadInt();
            RewardID = line.ReadInt();
            RewardPoint = line.ReadInt();
        }
    }
}
