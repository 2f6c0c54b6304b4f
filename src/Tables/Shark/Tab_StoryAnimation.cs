/*
 * Parses an animation row, keyed by GetId, with a float delay and two flags.
 */
namespace Shark
{
    public class Tab_StoryAnimation : TableRow<Tab_StoryAnimation>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public float Delay { get; private set; }
        public bool IsCanSkip { get; private set; }
        public bool IsOccupationDiff { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Delay is the only float column here and must keep ReadFloat.
            Delay = line.ReadFloat();
            IsCanSkip = line.ReadBool();
            IsOccupationDiff = line.ReadBool();
        }
    }
}
