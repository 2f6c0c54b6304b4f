/*
 * One effect row: bind point and effect path strings, a level, a rim color as a string, rim power
 * and width as floats, and a star soul id, read in column order.
 */
namespace Shark
{
    public class Tab_StarSoulEffect : TableRow<Tab_StarSoulEffect>
    {
        public string BindPoint { get; private set; }
        public string EffectPath { get; private set; }
        public int Level { get; private set; }
        /// <summary>
        /// RimbColor stays a raw string, and nothing here parses it.
        /// </summary>
        public string RimbColor { get; private set; }
        public float RimbPower { get; private set; }
        public float RimbWidth { get; private set; }
        public int StarSoulId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BindPoint = line.ReadString();
            EffectPath = line.ReadString();
            Level = line.ReadInt();
            RimbColor = line.ReadString();
            RimbPower = line.ReadFloat();
            RimbWidth = line.ReadFloat();
            StarSoulId = line.ReadInt();
        }
    }
}
