/*
 * Reads a row made of AnimaName, two fade timings as floats, four strings for the gradient,
 * outline and text colors, and the float TextSize, in that order.
 */
namespace Shark
{
    public class Tab_DamageBoardType : TableRow<Tab_DamageBoardType>
    {
        public string AnimaName { get; private set; }
        public float FadeDurationTime { get; private set; }
        public float FadeStartTime { get; private set; }
        /// <summary>
        /// The color values are kept as raw strings; no parsing into a color type happens in this
        /// class.
        /// </summary>
        public string GradientBottom { get; private set; }
        public string GradientTop { get; private set; }
        public string OutlineColor { get; private set; }
        public string TextColor { get; private set; }
        public float TextSize { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnimaName = line.ReadString();
            FadeDurationTime = line.ReadFloat();
            FadeStartTime = line.ReadFloat();
            GradientBottom = line.ReadString();
            GradientTop = line.ReadString();
            OutlineColor = line.ReadString();
            TextColor = line.ReadString();
            TextSize = line.ReadFloat();
        }
    }
}
