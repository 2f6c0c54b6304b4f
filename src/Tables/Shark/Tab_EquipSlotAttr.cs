/*
 * Row type holding one int, Rate, which is the only value ReadColumns reads from the line.
 */
namespace Shark
{
    public class Tab_EquipSlotAttr : TableRow<Tab_EquipSlotAttr>
    {
        public int Rate { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Rate = line.ReadInt();
        }
    }
}
