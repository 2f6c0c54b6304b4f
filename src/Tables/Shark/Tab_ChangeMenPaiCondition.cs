/*
 * Reads two integer columns per row, Param before Type, into properties that only this class can
 * set.
 */
namespace Shark
{
    public class Tab_ChangeMenPaiCondition : TableRow<Tab_ChangeMenPaiCondition>
    {
        public int Param { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Param = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
