/*
 * Reads a single float column, Ratio, from each row through ReadFloat.
 */
namespace Shark
{
    public class Tab_AttrPowerBase : TableRow<Tab_AttrPowerBase>
    {
        public float Ratio { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Ratio = line.ReadFloat();
        }
    }
}
