/*
 * Row type with a single integer column, SoundID, read by ReadColumns.
 */
namespace Shark
{
    public class Tab_NPCSounds : TableRow<Tab_NPCSounds>
    {
        public int SoundID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            SoundID = line.ReadInt();
        }
    }
}
