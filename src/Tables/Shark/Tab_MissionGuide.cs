/*
 * Row type with a single integer column, GuideTypeID, read by ReadColumns.
 */
namespace Shark
{
    public class Tab_MissionGuide : TableRow<Tab_MissionGuide>
    {
        public int GuideTypeID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GuideTypeID = line.ReadInt();
        }
    }
}
