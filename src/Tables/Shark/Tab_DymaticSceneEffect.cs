/*
 * Reads the floats Distance and FaceDir, the bool IsDefaultShow, the string Path, the int Scale
 * and the float UpOrDownAngle, with Id taken from GetId.
 */
namespace Shark
{
    public class Tab_DymaticSceneEffect : TableRow<Tab_DymaticSceneEffect>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public float Distance { get; private set; }
        public float FaceDir { get; private set; }
        public bool IsDefaultShow { get; private set; }
        public string Path { get; private set; }
        /// <summary>
        /// Scale is read with ReadInt, so it holds whole numbers only, unlike the float columns
        /// around it.
        /// </summary>
        public int Scale { get; private set; }
        public float UpOrDownAngle { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Distance = line.ReadFloat();
            FaceDir = line.ReadFloat();
            IsDefaultShow = line.ReadBool();
            Path = line.ReadString();
            Scale = line.ReadInt();
            UpOrDownAngle = line.ReadFloat();
        }
    }
}
