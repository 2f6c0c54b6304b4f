/*
 * Holds one scene NPC placement: a data ID, a three-float position and a scene ID, with Id taken
 * from GetId.
 */
namespace Shark
{
    public class Tab_SceneNpc : TableRow<Tab_SceneNpc>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int DataID { get; private set; }
        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public float PosZ { get; private set; }
        public int SceneID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DataID = line.ReadInt();
            // Unlike the group point row, this row reads PosY between PosX and PosZ.
            PosX = line.ReadFloat();
            PosY = line.ReadFloat();
            PosZ = line.ReadFloat();
            SceneID = line.ReadInt();
        }
    }
}
