/*
 * Reads an integer and an integer list per row, exposing the row id through GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ItemButtonLogic : TableRow<Tab_ItemButtonLogic>
    {
        /// <summary>
        /// Not a column: ReadColumns never reads it.
        /// </summary>
        public int Id
        {
            get { return GetId(); }
        }

        public int FuntionOpenID { get; private set; }
        public List<int> UseParamList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FuntionOpenID = line.ReadInt();
            UseParamList = line.ReadList(line.ReadInt);
        }
    }
}
