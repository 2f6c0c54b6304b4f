/*
 * Turns one table line into a skill row of three skill ids, a UI flag and an unlock level.
 */
namespace Shark
{
    public class Tab_StarSoulSkill : TableRow<Tab_StarSoulSkill>
    {
        /// <summary>
        /// ID is not a column: it comes from the base class's GetId, so ReadColumns never reads it.
        /// </summary>
        public int ID
        {
            get { return GetId(); }
        }

        public int InvalidPassiveSkillId { get; private set; }
        public bool IsShowOnUI { get; private set; }
        public int PassiveSkillId { get; private set; }
        public int ReplacePassiveSkillId { get; private set; }
        public int UnLockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            InvalidPassiveSkillId = line.ReadInt();
            IsShowOnUI = line.ReadBool();
            PassiveSkillId = line.ReadInt();
            ReplacePassiveSkillId = line.ReadInt();
            UnLockLevel = line.ReadInt();
        }
    }
}
