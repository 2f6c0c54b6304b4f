/*
 * Reads three integers per row; EndTime is read before StartTime, and nothing here checks that one
 * comes before the other. Id comes from GetId.
 */
namespace Shark
{
    public class Tab_ChaoFanXunBao : TableRow<Tab_ChaoFanXunBao>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int EndTime { get; private set; }
        public int PageId { get; private set; }
        public int StartTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EndTime = line.ReadInt();
            PageId = line.ReadInt();
            StartTime = line.ReadInt();
        }
    }
}
