/*
 * Reads a single integer column into EpxAttr for each row.
 */
namespace Shark
{
    public class Tab_LevelSealAddExpRate : TableRow<Tab_LevelSealAddExpRate>
    {
        public int EpxAttr { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EpxAttr = line.ReadInt();
        }
    }
}
