/*
 * Row type with two list columns: animation ids parsed with ReadInt and bind point names parsed
 * with ReadString as the element reader.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MountBindPoint : TableRow<Tab_MountBindPoint>
    {
        public List<int> BindPointAniIDList { get; private set; }
        public List<string> BindPointList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BindPointAniIDList = line.ReadList(line.ReadInt);
            BindPointList = line.ReadList(line.ReadString);
        }
    }
}
