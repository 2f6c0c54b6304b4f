/*
 * Holds one parsed row of two integer columns, AttackValue then Exp, which ReadColumns fills in
 * that order.
 */
namespace Shark
{
    public class Tab_StarSoulLevel : TableRow<Tab_StarSoulLevel>
    {
        public int AttackValue { get; private set; }
        public int Exp { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttackValue = line.ReadInt();
            Exp = line.ReadInt();
        }
    }
}
