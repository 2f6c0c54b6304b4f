/*
 * Holds one row with a single integer column, the maximum vitality value.
 */
namespace Shark
{
    public class Tab_PlayerLevelAttr : TableRow<Tab_PlayerLevelAttr>
    {
        public int MaxVitality { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MaxVitality = line.ReadInt();
        }
    }
}
