/*
 * Holds one row that ties an ID from GetId to an item count, an item ID and a passive skill ID,
 * read as three integers.
 */
namespace Shark
{
    public class Tab_PetBattleSkill : TableRow<Tab_PetBattleSkill>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }
        public int PassiveSkillId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
            PassiveSkillId = line.ReadInt();
        }
    }
}
