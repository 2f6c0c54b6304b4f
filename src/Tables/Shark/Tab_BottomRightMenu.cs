/*
 * Reads an integer, two strings and another integer per row; ID comes from GetId.
 */
namespace Shark
{
    public class Tab_BottomRightMenu : TableRow<Tab_BottomRightMenu>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int FunctionBaseID { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public int SortId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FunctionBaseID = line.ReadInt();
            // Icon and Name are both strings, so swapping their reads would still compile and
            // would swap the values.
            Icon = line.ReadString();
            Name = line.ReadString();
            SortId = line.ReadInt();
        }
    }
}
