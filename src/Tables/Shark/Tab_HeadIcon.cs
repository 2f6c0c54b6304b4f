/*
 * Reads a single string column into IconName for each row.
 */
namespace Shark
{
    public class Tab_HeadIcon : TableRow<Tab_HeadIcon>
    {
        public string IconName { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            IconName = line.ReadString();
        }
    }
}
