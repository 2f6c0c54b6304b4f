/*
 * Holds one row of a CanFly flag followed by an int RoleBaseId, read in that order.
 */
namespace Shark
{
    public class Tab_Vehicle : TableRow<Tab_Vehicle>
    {
        public bool CanFly { get; private set; }
        public int RoleBaseId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CanFly = line.ReadBool();
            RoleBaseId = line.ReadInt();
        }
    }
}
