/*
 * Reads four integer columns per row, in the fixed order of the ReadColumns calls; the properties
 * have private setters, so only this override assigns them.
 */
namespace Shark
{
    public class Tab_ActivityShowLevel : TableRow<Tab_ActivityShowLevel>
    {
        public int Exp { get; private set; }
        public int HpMax { get; private set; }
        public int PMAttack { get; private set; }
        public int PMDefence { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Exp = line.ReadInt();
            HpMax = line.ReadInt();
            PMAttack = line.ReadInt();
            PMDefence = line.ReadInt();
        }
    }
}
