/*
 * Reads a one-column row into the float CDTime and exposes no Id property.
 */
namespace Shark
{
    public class Tab_CoolDownTime : TableRow<Tab_CoolDownTime>
    {
        public float CDTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CDTime = line.ReadFloat();
        }
    }
}
