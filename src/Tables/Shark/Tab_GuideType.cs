/*
 * Maps one table row to four integer columns read in order, with the row id taken from the base
 * type instead of a column.
 */
namespace Shark
{
    public class Tab_GuideType : TableRow<Tab_GuideType>
    {
        /// <summary>
        /// Not read in ReadColumns; the value comes from GetId.
        /// </summary>
        public int Id
        {
            get { return GetId(); }
        }

        public int GuideID { get; private set; }
        public int GuideType { get; private set; }
        public int OpenDepUI { get; private set; }
        public int Param { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GuideID = line.ReadInt();
            GuideType = line.ReadInt();
            OpenDepUI = line.ReadInt();
            Param = line.ReadInt();
        }
    }
}
