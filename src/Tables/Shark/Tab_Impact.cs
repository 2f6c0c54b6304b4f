/*
 * Reads ten columns of one row, two strings, seven integers and one integer list, into properties
 * that only ReadColumns assigns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_Impact : TableRow<Tab_Impact>
    {
        public string BuffIcon { get; private set; }
        public int DescribeID { get; private set; }
        public int ImpactID { get; private set; }
        public int LogicID { get; private set; }
        public int MutexcollectionId { get; private set; }
        public string Name { get; private set; }
        public List<int> ParamValue_List { get; private set; }
        public int RefreshID { get; private set; }
        public int ShowType { get; private set; }
        public int SortId { get; private set; }

        /// <summary>
        /// Reads run strictly in column order, so adding a column means inserting its read at the
        /// matching position, or every later property receives a shifted value.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            BuffIcon = line.ReadString();
            DescribeID = line.ReadInt();
            ImpactID = line.ReadInt();
            LogicID = line.ReadInt();
            MutexcollectionId = line.ReadInt();
            Name = line.ReadString();
            // The only list column; each element is read with ReadInt.
            ParamValue_List = line.ReadList(line.ReadInt);
            RefreshID = line.ReadInt();
            ShowType = line.ReadInt();
            SortId = line.ReadInt();
        }
    }
}
