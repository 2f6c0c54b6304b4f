/*
 * Reads a single integer column into Foods for each row.
 */
namespace Shark
{
    public class Tab_GuildFoodBox : TableRow<Tab_GuildFoodBox>
    {
        public int Foods { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Foods = line.ReadInt();
        }
    }
}
