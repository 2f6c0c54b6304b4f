/*
 * Reads a single integer column into LevelLimit for each row.
 */
namespace Shark
{
    public class Tab_LevelSealBase : TableRow<Tab_LevelSealBase>
    {
        public int LevelLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            LevelLimit = line.ReadInt();
        }
    }
}
