/*
 * One skill base row: a front skill id, an item count and id, a SkllExId and an unlock level, five
 * integers read in column order; Id comes from GetId.
 */
namespace Shark
{
    public class Tab_StarSkySkillBase : TableRow<Tab_StarSkySkillBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int FrontSkill { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }
        public int SkllExId { get; private set; }
        public int UnLockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FrontSkill = line.ReadInt();
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
            SkllExId = line.ReadInt();
            UnLockLevel = line.ReadInt();
        }
    }
}
