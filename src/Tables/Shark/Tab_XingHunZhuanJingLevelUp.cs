/*
 * Holds one table row with a single integer column, MoneyCost, and no id property of its own.
 */
namespace Shark
{
    public class Tab_XingHunZhuanJingLevelUp : TableRow<Tab_XingHunZhuanJingLevelUp>
    {
        public int MoneyCost { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MoneyCost = line.ReadInt();
        }
    }
}
