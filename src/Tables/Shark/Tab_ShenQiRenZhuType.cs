/*
 * Typed view of one table row: ReadColumns reads seven integer columns in a fixed order, and ID is
 * taken from the base row rather than from those columns.
 */
namespace Shark
{
    public class Tab_ShenQiRenZhuType : TableRow<Tab_ShenQiRenZhuType>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int DicStrId { get; private set; }
        public int GoalNum { get; private set; }
        public int GoalType { get; private set; }
        public int Param { get; private set; }
        public int RewardItemId { get; private set; }
        public int RewaredId { get; private set; }
        public int RewaredNum { get; private set; }

        /// <summary>
        /// Every read here is ReadInt, so each value reaches the right property only through its
        /// position in the call order.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            DicStrId = line.ReadInt();
            GoalNum = line.ReadInt();
            GoalType = line.ReadInt();
            Param = line.ReadInt();
            RewardItemId = line.ReadInt();
            RewaredId = line.ReadInt();
            RewaredNum = line.ReadInt();
        }
    }
}
