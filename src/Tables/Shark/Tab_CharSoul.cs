/*
 * Reads five integer columns per row; because every read is ReadInt, only the order of the calls
 * links each column to AppearEffectId, AttackAnimaId, CharModelId, PaoPaoHeight and UIModel.
 */
namespace Shark
{
    public class Tab_CharSoul : TableRow<Tab_CharSoul>
    {
        public int AppearEffectId { get; private set; }
        public int AttackAnimaId { get; private set; }
        public int CharModelId { get; private set; }
        public int PaoPaoHeight { get; private set; }
        public int UIModel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AppearEffectId = line.ReadInt();
            AttackAnimaId = line.ReadInt();
            CharModelId = line.ReadInt();
            PaoPaoHeight = line.ReadInt();
            UIModel = line.ReadInt();
        }
    }
}
