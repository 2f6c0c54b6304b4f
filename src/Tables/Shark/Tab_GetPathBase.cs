/*
 * Row type with a FuncBaseID, Icon and Name strings, an int ParamList and an int named type, read
 * in that order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GetPathBase : TableRow<Tab_GetPathBase>
    {
        public int FuncBaseID { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public List<int> ParamList { get; private set; }
        public int type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FuncBaseID = line.ReadInt();
            Icon = line.ReadString();
            Name = line.ReadString();
            ParamList = line.ReadList(line.ReadInt);
            type = line.ReadInt();
        }
    }
}
