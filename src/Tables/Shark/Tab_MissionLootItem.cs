/*
 * Row type for loot-item missions holding a class id, an IsSearchClass flag, an item count and
 * data id, an NPC id, a subclass id and TYPE. ReadColumns reads these seven columns in sequence,
 * and only IsSearchClass is parsed as a boolean.
 */
namespace Shark
{
    public class Tab_MissionLootItem : TableRow<Tab_MissionLootItem>
    {
        public int ClassID { get; private set; }
        public bool IsSearchClass { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemDataID { get; private set; }
        public int NpcDateID { get; private set; }
        public int SubClassID { get; private set; }
        public int TYPE { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ClassID = line.ReadInt();
            IsSearchClass = line.ReadBool();
            ItemCount = line.ReadInt();
            ItemDataID = line.ReadInt();
            NpcDateID = line.ReadInt();
            SubClassID = line.ReadInt();
            TYPE = line.ReadInt();
        }
    }
}
