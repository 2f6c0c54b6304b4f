/*
 * One activity row with eleven columns, ten integers and the ActivityName string, read in declared
 * order; ActivityId is a column of its own, since no GetId-based ID is defined.
 */
namespace Shark
{
    public class Tab_SpringFestivalMission : TableRow<Tab_SpringFestivalMission>
    {
        public int ActivityId { get; private set; }
        public string ActivityName { get; private set; }
        public int CountLimit { get; private set; }
        public int DicId { get; private set; }
        public int FuntionOpenID { get; private set; }
        public int LogicId { get; private set; }
        public int MDId { get; private set; }
        public int Score { get; private set; }
        public int ShowItemId { get; private set; }
        public int UIID { get; private set; }
        public int WorldLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Only the second read is a string, so the ten integers depend purely on their
            // position to land in the right property.
            ActivityId = line.ReadInt();
            ActivityName = line.ReadString();
            CountLimit = line.ReadInt();
            DicId = line.ReadInt();
            FuntionOpenID = line.ReadInt();
            LogicId = line.ReadInt();
            MDId = line.ReadInt();
            Score = line.ReadInt();
            ShowItemId = line.ReadInt();
            UIID = line.ReadInt();
            WorldLimit = line.ReadInt();
        }
    }
}
