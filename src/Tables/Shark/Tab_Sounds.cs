/*
 * One sound row: fade-in and fade-out times as floats, then the full path name string, read in
 * that order.
 */
namespace Shark
{
    public class Tab_Sounds : TableRow<Tab_Sounds>
    {
        public float FadeInTime { get; private set; }
        public float FadeOutTime { get; private set; }
        public string FullPathName { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FadeInTime = line.ReadFloat();
            FadeOutTime = line.ReadFloat();
            FullPathName = line.ReadString();
        }
    }
}
