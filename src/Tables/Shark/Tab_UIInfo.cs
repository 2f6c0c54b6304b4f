/*
 * Reads one UI row of six columns: an animation type, two flags, a layer, a path string and a
 * type.
 */
namespace Shark
{
    public class Tab_UIInfo : TableRow<Tab_UIInfo>
    {
        public int AnimationType { get; private set; }
        public bool BlurBg { get; private set; }
        public bool IsShowJuHua { get; private set; }
        public int Layer { get; private set; }
        public string Path { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnimationType = line.ReadInt();
            // BlurBg and IsShowJuHua are consecutive bool columns; swapping their reads would swap
            // the flags silently.
            BlurBg = line.ReadBool();
            IsShowJuHua = line.ReadBool();
            Layer = line.ReadInt();
            Path = line.ReadString();
            Type = line.ReadInt();
        }
    }
}
