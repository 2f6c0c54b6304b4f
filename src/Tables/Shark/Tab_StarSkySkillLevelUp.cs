/*
 * Holds an item count and an item id, read as two integers in that order; no ID accessor.
 */
namespace Shark
{
    public class Tab_StarSkySkillLevelUp : TableRow<Tab_StarSkySkillLevelUp>
    {
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
        }
    }
}
