/*
 * Holds one group point row: a facing direction and an X/Z position as floats, plus group point
 * and scene IDs, with Id taken from GetId.
 */
namespace Shark
{
    public class Tab_SceneGroupPoint : TableRow<Tab_SceneGroupPoint>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public float FaceDirection { get; private set; }
        public int GroupPointID { get; private set; }
        public float PosX { get; private set; }
        public float PosZ { get; private set; }
        public int SceneID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // No Y column is read, so only the X and Z positions are stored.
            FaceDirection = line.ReadFloat();
            GroupPointID = line.ReadInt();
            PosX = line.ReadFloat();
            PosZ = line.ReadFloat();
            SceneID = line.ReadInt();
        }
    }
}
