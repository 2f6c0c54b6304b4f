/*
 * Row type for collect-item missions holding four integers, a group point count and id, a monster
 * id and a random position id, read from consecutive columns in that order.
 */
namespace Shark
{
    public class Tab_MissionCollectItem : TableRow<Tab_MissionCollectItem>
    {
        public int GroupPointCount { get; private set; }
        public int GroupPointID { get; private set; }
        public int MonsterID { get; private set; }
        public int RandomPosID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GroupPointCount = line.ReadInt();
            GroupPointID = line.ReadInt();
            MonsterID = line.ReadInt();
            RandomPosID = line.ReadInt();
        }
    }
}
