/*
 * Holds one shadow row: a float alpha and a color kept as an unparsed string.
 */
namespace Shark
{
    public class Tab_RealTimeShadowConfig : TableRow<Tab_RealTimeShadowConfig>
    {
        public float Alpha { get; private set; }
        public string ShadowColor { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Alpha = line.ReadFloat();
            ShadowColor = line.ReadString();
        }
    }
}
