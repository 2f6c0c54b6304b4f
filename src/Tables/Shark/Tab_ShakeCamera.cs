/*
 * Holds one row of camera-shake settings, filled once by ReadColumns from a TableLine; the private
 * setters keep the values read-only outside this class.
 */
namespace Shark
{
    public class Tab_ShakeCamera : TableRow<Tab_ShakeCamera>
    {
        public float Delay { get; private set; }
        public float ReduceFactor { get; private set; }
        public int ShakeCount { get; private set; }
        public float ShakeInterval { get; private set; }
        public int ShakeMode { get; private set; }
        public float ShakePower { get; private set; }

        /// <summary>
        /// The reads take no column index, so call order decides which column fills which property:
        /// column values 0.5, 0.8 and 3 would land in Delay, ReduceFactor and ShakeCount in turn.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            Delay = line.ReadFloat();
            ReduceFactor = line.ReadFloat();
            ShakeCount = line.ReadInt();
            ShakeInterval = line.ReadFloat();
            ShakeMode = line.ReadInt();
            ShakePower = line.ReadFloat();
        }
    }
}
