/*
 * Reads a position row, keyed by GetId, as six floats: position X, Y and Z, then rotation X, Y and
 * Z.
 */
namespace Shark
{
    public class Tab_TeamPostion : TableRow<Tab_TeamPostion>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public float PosZ { get; private set; }
        public float XRotation { get; private set; }
        public float YRotation { get; private set; }
        public float ZRotation { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // All six reads use ReadFloat, and the position triple comes before the rotation
            // triple in the line.
            PosX = line.ReadFloat();
            PosY = line.ReadFloat();
            PosZ = line.ReadFloat();
            XRotation = line.ReadFloat();
            YRotation = line.ReadFloat();
            ZRotation = line.ReadFloat();
        }
    }
}
