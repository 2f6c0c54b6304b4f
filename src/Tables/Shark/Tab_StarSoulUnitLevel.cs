/*
 * Reads one level row of three ints in order: Attack, MoneyCost, then MoneyType; reordering the
 * reads would mislabel the columns without any error.
 */
namespace Shark
{
    public class Tab_StarSoulUnitLevel : TableRow<Tab_StarSoulUnitLevel>
    {
        public int Attack { get; private set; }
        public int MoneyCost { get; private set; }
        public int MoneyType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Attack = line.ReadInt();
            MoneyCost = line.ReadInt();
            MoneyType = line.ReadInt();
        }
    }
}
