/*
 * Reads a row of three min-max ranges, a scene id, a text and a weight from nine columns in a
 * fixed order.
 */
namespace Shark
{
    public class Tab_StrLoading : TableRow<Tab_StrLoading>
    {
        public int AdvanceMax { get; private set; }
        public int AdvanceMin { get; private set; }
        public int LvlMax { get; private set; }
        public int LvlMin { get; private set; }
        public int SceneID { get; private set; }
        public string Text { get; private set; }
        public int VIPMax { get; private set; }
        public int VIPMin { get; private set; }
        public int Weight { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // In each range the max column comes before the min column, so a reordered read would
            // swap the bounds with no error, since both are ints.
            AdvanceMax = line.ReadInt();
            AdvanceMin = line.ReadInt();
            LvlMax = line.ReadInt();
            LvlMin = line.ReadInt();
            SceneID = line.ReadInt();
            Text = line.ReadString();
            VIPMax = line.ReadInt();
            VIPMin = line.ReadInt();
            Weight = line.ReadInt();
        }
    }
}
