/*
 * Reads three integer ids, two float offsets, a name and a UI model id per row; the class has no
 * ID property.
 */
namespace Shark
{
    public class Tab_CharXingHun : TableRow<Tab_CharXingHun>
    {
        public int AppearEffectId { get; private set; }
        public int CharModelId { get; private set; }
        public int DisappearEffectId { get; private set; }
        public float FlyOffsetY { get; private set; }
        public float ModelOffsetY { get; private set; }
        public string Name { get; private set; }
        public int UIModel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AppearEffectId = line.ReadInt();
            CharModelId = line.ReadInt();
            DisappearEffectId = line.ReadInt();
            // FlyOffsetY and ModelOffsetY are the only float columns and must be read with
            // ReadFloat at this position.
            FlyOffsetY = line.ReadFloat();
            ModelOffsetY = line.ReadFloat();
            Name = line.ReadString();
            UIModel = line.ReadInt();
        }
    }
}
