/*
 * Parses a menu row, keyed by GetId, into a function id, an icon, a flag, a name, an int parameter
 * list and three ints for ordering or type.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_TopRightMenu : TableRow<Tab_TopRightMenu>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int FunctionBaseID { get; private set; }
        public string Icon { get; private set; }
        public bool IsStillShow { get; private set; }
        public string Name { get; private set; }
        public List<int> ParamList { get; private set; }
        public int RowNum { get; private set; }
        public int SortId { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FunctionBaseID = line.ReadInt();
            Icon = line.ReadString();
            IsStillShow = line.ReadBool();
            Name = line.ReadString();
            // ParamList sits between Name and RowNum, so the three int reads after it depend on
            // the list being read at this point.
            ParamList = line.ReadList(line.ReadInt);
            RowNum = line.ReadInt();
            SortId = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
