/*
 * Holds one row of a limited-activity broadcast table. The row's key comes from the base class
 * through GetId, and ReadColumns fills the five read-only properties from a parsed table line.
 */
namespace Shark
{
    public class Tab_LimitActivityBroadcast : TableRow<Tab_LimitActivityBroadcast>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ActivityID { get; private set; }
        public string ActivityIcon { get; private set; }
        public int CountDownTime { get; private set; }
        public string Path { get; private set; }
        public string UIName { get; private set; }

        /// <summary>
        /// Reads the columns in a fixed order. No column index is passed, so each call takes the
        /// next column.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            ActivityID = line.ReadInt();
            ActivityIcon = line.ReadString();
            CountDownTime = line.ReadInt();
            Path = line.ReadString();
            UIName = line.ReadString();
        }
    }
}
