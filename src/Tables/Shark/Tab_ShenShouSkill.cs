/*
 * Reads three integer columns, Level, PassiveSkillId and SkillDescId, from one table line in that
 * order; no ID accessor is defined here.
 */
namespace Shark
{
    public class Tab_ShenShouSkill : TableRow<Tab_ShenShouSkill>
    {
        public int Level { get; private set; }
        public int PassiveSkillId { get; private set; }
        public int SkillDescId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Level = line.ReadInt();
            PassiveSkillId = line.ReadInt();
            SkillDescId = line.ReadInt();
        }
    }
}
