/*
 * Row type with one column, MonsterDataIDList, read as a single integer with ReadInt.
 */
namespace Shark
{
    public class Tab_MissionKillMonster : TableRow<Tab_MissionKillMonster>
    {
        public int MonsterDataIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MonsterDataIDList = line.ReadInt();
        }
    }
}
