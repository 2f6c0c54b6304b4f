/*
 * Reads three integer columns per row, assigned in the order Attack, CombatPower, Defence, which
 * must match the row's column order.
 */
namespace Shark
{
    public class Tab_AttributeLess : TableRow<Tab_AttributeLess>
    {
        public int Attack { get; private set; }
        public int CombatPower { get; private set; }
        public int Defence { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Attack = line.ReadInt();
            CombatPower = line.ReadInt();
            Defence = line.ReadInt();
        }
    }
}
