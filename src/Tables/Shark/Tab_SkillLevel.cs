/*
 * One skill-level row: a float battle power, then integers for currency type, item id, level
 * limit, next level and the gold and item costs, read in that order.
 */
namespace Shark
{
    public class Tab_SkillLevel : TableRow<Tab_SkillLevel>
    {
        public float BattlePower { get; private set; }
        public int GoldType { get; private set; }
        public int ItemID { get; private set; }
        public int LevelLimit { get; private set; }
        public int NextLevel { get; private set; }
        public int PayGold { get; private set; }
        public int PayItem { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BattlePower = line.ReadFloat();
            GoldType = line.ReadInt();
            ItemID = line.ReadInt();
            LevelLimit = line.ReadInt();
            NextLevel = line.ReadInt();
            PayGold = line.ReadInt();
            PayItem = line.ReadInt();
        }
    }
}
