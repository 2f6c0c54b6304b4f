/*
 * Reads two description strings, a passive skill id and a skill level from one line in that order;
 * the class defines no ID accessor.
 */
namespace Shark
{
    public class Tab_ShengLingSkill : TableRow<Tab_ShengLingSkill>
    {
        public string LevelUpDesc { get; private set; }
        public string LockDesc { get; private set; }
        public int PassiveSkillId { get; private set; }
        public int SkillLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            LevelUpDesc = line.ReadString();
            LockDesc = line.ReadString();
            PassiveSkillId = line.ReadInt();
            SkillLevel = line.ReadInt();
        }
    }
}
