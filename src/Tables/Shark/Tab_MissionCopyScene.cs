/*
 * Row type with a copy scene id and the IsEnterCSOnAccept flag, read as an integer and then a
 * boolean.
 */
namespace Shark
{
    public class Tab_MissionCopyScene : TableRow<Tab_MissionCopyScene>
    {
        public int CopySceneID { get; private set; }
        public bool IsEnterCSOnAccept { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CopySceneID = line.ReadInt();
            IsEnterCSOnAccept = line.ReadBool();
        }
    }
}
