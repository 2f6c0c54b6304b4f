/*
 * Reads DelayTime, Duration and EffectID as ints and then Path as a string; this row exposes no Id
 * property based on GetId.
 */
namespace Shark
{
    public class Tab_Effect : TableRow<Tab_Effect>
    {
        public int DelayTime { get; private set; }
        public int Duration { get; private set; }
        public int EffectID { get; private set; }
        public string Path { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DelayTime = line.ReadInt();
            Duration = line.ReadInt();
            EffectID = line.ReadInt();
            Path = line.ReadString();
        }
    }
}
