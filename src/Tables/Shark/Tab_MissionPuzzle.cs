/*
 * Row type with an integer PuzzleID and RightList, which is read as one plain string rather than
 * as a list.
 */
namespace Shark
{
    public class Tab_MissionPuzzle : TableRow<Tab_MissionPuzzle>
    {
        public int PuzzleID { get; private set; }
        public string RightList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            PuzzleID = line.ReadInt();
            RightList = line.ReadString();
        }
    }
}
