/*
 * Holds one row with a single int column, GroupsNum, which ReadColumns reads.
 */
namespace Shark
{
    public class Tab_StarmapRandom : TableRow<Tab_StarmapRandom>
    {
        public int GroupsNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GroupsNum = line.ReadInt();
        }
    }
}
