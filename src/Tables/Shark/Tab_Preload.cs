/*
 * Holds one preload row: a flag, a MenPaiId and a path string, read in that order from one line.
 */
namespace Shark
{
    public class Tab_Preload : TableRow<Tab_Preload>
    {
        public bool IsNewborn { get; private set; }
        public int MenPaiId { get; private set; }
        public string Path { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            IsNewborn = line.ReadBool();
            MenPaiId = line.ReadInt();
            Path = line.ReadString();
        }
    }
}
