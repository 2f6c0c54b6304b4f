/*
 * Reads one row of 32 values into properties that only this class can set. Ids such as CharModelID
 * and IdleAniID are read as ints, CameraAnimaName as a string and CharRotateY as a float, followed
 * by three sets of X, Y and Z camera offsets and rotations. ID comes from GetId and is not read
 * from the line.
 */
namespace Shark
{
    public class Tab_CreatePlayer : TableRow<Tab_CreatePlayer>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int BGMusic { get; private set; }
        public int BloodPossessedModelId { get; private set; }
        public string CameraAnimaName { get; private set; }
        public int ChangeMenPaiItemId { get; private set; }
        public int CharModelID { get; private set; }
        public float CharRotateY { get; private set; }
        /// <summary>
        /// The CreateCamera offset and rotation values are ints read with ReadInt, while the
        /// SelectClose and SelectFar sets below are floats read with ReadFloat; changing the type
        /// of one of these properties needs the matching reader change.
        /// </summary>
        public int CreateCameraOffsetX { get; private set; }
        public int CreateCameraOffsetY { get; private set; }
        public int CreateCameraOffsetZ { get; private set; }
        public int CreateCameraRotateX { get; private set; }
        public int CreateCameraRotateY { get; private set; }
        public int CreateCameraRotateZ { get; private set; }
        public int IdleAniID { get; private set; }
        public int LoginAnimID { get; private set; }
        public int LoginIdleAnimID { get; private set; }
        public int MenPai { get; private set; }
        /// <summary>
        /// Each camera set is read as offsets X, Y and Z, then rotations X, Y and Z, with the close
        /// set before the far set, so the line holds twelve consecutive floats from
        /// SelectCloseCameraOffsetX to SelectFarCameraRotateZ.
        /// </summary>
        public float SelectCloseCameraOffsetX { get; private set; }
        public float SelectCloseCameraOffsetY { get; private set; }
        public float SelectCloseCameraOffsetZ { get; private set; }
        public float SelectCloseCameraRotateX { get; private set; }
        public float SelectCloseCameraRotateY { get; private set; }
        public float SelectCloseCameraRotateZ { get; private set; }
        public float SelectFarCameraOffsetX { get; private set; }
        public float SelectFarCameraOffsetY { get; private set; }
        public float SelectFarCameraOffsetZ { get; private set; }
        public float SelectFarCameraRotateX { get; private set; }
        public float SelectFarCameraRotateY { get; private set; }
        public float SelectFarCameraRotateZ { get; private set; }
        public int Sex { get; private set; }
        public int ShowAniID { get; private set; }
        public int SoundID { get; private set; }
        public int WeapenModelID { get; private set; }

        /// <summary>
        /// A skipped or extra read shifts everything after it: if the MenPai read were removed,
        /// SelectCloseCameraOffsetX would read the MenPai column as a float, and Sex would get the
        /// value meant for SelectFarCameraRotateZ.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            BGMusic = line.ReadInt();
            BloodPossessedModelId = line.ReadInt();
            CameraAnimaName = line.ReadString();
            ChangeMenPaiItemId = line.ReadInt();
            CharModelID = line.ReadInt();
            CharRotateY = line.ReadFloat();
            CreateCameraOffsetX = line.ReadInt();
            CreateCameraOffsetY = line.ReadInt();
            CreateCameraOffsetZ = line.ReadInt();
            CreateCameraRotateX = line.ReadInt();
            CreateCameraRotateY = line.ReadInt();
            CreateCameraRotateZ = line.ReadInt();
            IdleAniID = line.ReadInt();
            LoginAnimID = line.ReadInt();
            LoginIdleAnimID = line.ReadInt();
            MenPai = line.ReadInt();
            SelectCloseCameraOffsetX = line.ReadFloat();
            SelectCloseCameraOffsetY = line.ReadFloat();
            SelectCloseCameraOffsetZ = line.ReadFloat();
            SelectCloseCameraRotateX = line.ReadFloat();
            SelectCloseCameraRotateY = line.ReadFloat();
            SelectCloseCameraRotateZ = line.ReadFloat();
            SelectFarCameraOffsetX = line.ReadFloat();
            SelectFarCameraOffsetY = line.ReadFloat();
            SelectFarCameraOffsetZ = line.ReadFloat();
            SelectFarCameraRotateX = line.ReadFloat();
            SelectFarCameraRotateY = line.ReadFloat();
            SelectFarCameraRotateZ = line.ReadFloat();
            Sex = line.ReadInt();
            ShowAniID = line.ReadInt();
            SoundID = line.ReadInt();
            WeapenModelID = line.ReadInt();
        }
    }
}
