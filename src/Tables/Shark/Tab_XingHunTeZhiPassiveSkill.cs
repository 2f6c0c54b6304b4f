/*
 * Holds one table row of two integer columns, PassiveSkillId and UnLockLevel, read in that order.
 */
namespace Shark
{
    public class Tab_XingHunTeZhiPassiveSkill : TableRow<Tab_XingHunTeZhiPassiveSkill>
    {
        public int PassiveSkillId { get; private set; }
        public int UnLockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            PassiveSkillId = line.ReadInt();
            UnLockLevel = line.ReadInt();
        }
    }
}
