/*
 * Reads nine columns per row, assigned in declaration order: integers, one name string and one
 * integer list. ID comes from GetId instead of a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CangBaoMission : TableRow<Tab_CangBaoMission>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ActivityId { get; private set; }
        public string ActivityName { get; private set; }
        public List<int> CountLimitList { get; private set; }
        public int DicId { get; private set; }
        public int FuntionOpenID { get; private set; }
        public int MDId { get; private set; }
        public int Score { get; private set; }
        public int ShowItemId { get; private set; }
        public int UIID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityId = line.ReadInt();
            // ActivityName and CountLimitList are the only non-integer columns and sit second and
            // third, so a read inserted before them shifts every later value into another
            // property.
            ActivityName = line.ReadString();
            CountLimitList = line.ReadList(line.ReadInt);
            DicId = line.ReadInt();
            FuntionOpenID = line.ReadInt();
            MDId = line.ReadInt();
            Score = line.ReadInt();
            ShowItemId = line.ReadInt();
            UIID = line.ReadInt();
        }
    }
}
