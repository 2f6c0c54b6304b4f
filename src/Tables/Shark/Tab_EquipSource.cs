/*
 * Row type holding two ints, High and then Low, read in that order from the line.
 */
namespace Shark
{
    public class Tab_EquipSource : TableRow<Tab_EquipSource>
    {
        public int High { get; private set; }
        public int Low { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            High = line.ReadInt();
            Low = line.ReadInt();
        }
    }
}
