/*
 * Parses a row of effect ids, a mount id, a name and an unlock parameter from six columns in a
 * fixed order.
 */
namespace Shark
{
    public class Tab_TeamShip : TableRow<Tab_TeamShip>
    {
        public int CharMountID { get; private set; }
        public int EndEffectId { get; private set; }
        public int EnterEffectId { get; private set; }
        public string Name { get; private set; }
        public int StartEffectId { get; private set; }
        public int UnlockParam { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CharMountID = line.ReadInt();
            // EndEffectId is read before EnterEffectId and StartEffectId, which follows the order
            // of the names rather than any start-to-end sequence.
            EndEffectId = line.ReadInt();
            EnterEffectId = line.ReadInt();
            Name = line.ReadString();
            StartEffectId = line.ReadInt();
            UnlockParam = line.ReadInt();
        }
    }
}
