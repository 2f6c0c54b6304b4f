/*
 * Reads Exp then Level as integers for each row; the read order follows the columns.
 */
namespace Shark
{
    public class Tab_LevelExp : TableRow<Tab_LevelExp>
    {
        public int Exp { get; private set; }
        public int Level { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Exp = line.ReadInt();
            Level = line.ReadInt();
        }
    }
}
