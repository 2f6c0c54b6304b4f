/*
 * Reads one item row of Height, an integer KeyList, Type and Width in alphabetical column order,
 * so Height and Width are not adjacent. The Id comes from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_YingYanItem : TableRow<Tab_YingYanItem>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int Height { get; private set; }
        public List<int> KeyList { get; private set; }
        public int Type { get; private set; }
        public int Width { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Height = line.ReadInt();
            KeyList = line.ReadList(line.ReadInt);
            Type = line.ReadInt();
            Width = line.ReadInt();
        }
    }
}
