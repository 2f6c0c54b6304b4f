/*
 * One sign-in reward row: an item id, an item count and two VIP fields, all integers read in
 * column order; ID comes from GetId, not from a column.
 */
namespace Shark
{
    public class Tab_SignInReward : TableRow<Tab_SignInReward>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ItemID { get; private set; }
        public int ItemNum { get; private set; }
        public int VipLvl { get; private set; }
        public int VipTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemID = line.ReadInt();
            ItemNum = line.ReadInt();
            VipLvl = line.ReadInt();
            VipTime = line.ReadInt();
        }
    }
}
