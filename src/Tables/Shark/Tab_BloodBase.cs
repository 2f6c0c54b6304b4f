/*
 * Reads four columns per row; Exp is read with ReadFloat while Attack, Defence and HP are
 * integers, so the read for Exp must stay third.
 */
namespace Shark
{
    public class Tab_BloodBase : TableRow<Tab_BloodBase>
    {
        public int Attack { get; private set; }
        public int Defence { get; private set; }
        public float Exp { get; private set; }
        public int HP { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Attack = line.ReadInt();
            Defence = line.ReadInt();
            Exp = line.ReadFloat();
            HP = line.ReadInt();
        }
    }
}
