/*
 * Row type for mission camera settings: two angles and a desired distance read as floats, then a
 * lock type and a restore time read as integers. ReadColumns reads them in exactly this column
 * order.
 */
namespace Shark
{
    public class Tab_MissionCamera : TableRow<Tab_MissionCamera>
    {
        public float FCurXAngle { get; private set; }
        public float FCurYAngle { get; private set; }
        public float FDesiredDistance { get; private set; }
        public int LockType { get; private set; }
        public int RestoreCameraTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FCurXAngle = line.ReadFloat();
            FCurYAngle = line.ReadFloat();
            FDesiredDistance = line.ReadFloat();
            LockType = line.ReadInt();
            RestoreCameraTime = line.ReadInt();
        }
    }
}
