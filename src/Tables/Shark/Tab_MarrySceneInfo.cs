/*
 * Row type keyed by GetId that reads two integers, EndTime then StartTime, so the end column comes
 * before the start column in the data.
 */
namespace Shark
{
    public class Tab_MarrySceneInfo : TableRow<Tab_MarrySceneInfo>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int EndTime { get; private set; }
        public int StartTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EndTime = line.ReadInt();
            StartTime = line.ReadInt();
        }
    }
}
