/*
 * Parses a row's level range, scene id and text from four columns read in a fixed order.
 */
namespace Shark
{
    public class Tab_StarSoulPaoPao : TableRow<Tab_StarSoulPaoPao>
    {
        public int LvlMax { get; private set; }
        public int LvlMin { get; private set; }
        public int SceneID { get; private set; }
        public string Text { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // LvlMax comes before LvlMin in the line; swapping these reads would silently swap the
            // bounds, since both are ints.
            LvlMax = line.ReadInt();
            LvlMin = line.ReadInt();
            SceneID = line.ReadInt();
            Text = line.ReadString();
        }
    }
}
