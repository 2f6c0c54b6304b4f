/*
 * Holds one progress row: an animation ID, a duration, an icon and a text string, read as two
 * integers and then two strings.
 */
namespace Shark
{
    public class Tab_ProgressBase : TableRow<Tab_ProgressBase>
    {
        public int AnimationID { get; private set; }
        public int Duration { get; private set; }
        public string Icon { get; private set; }
        public string Text { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnimationID = line.ReadInt();
            Duration = line.ReadInt();
            Icon = line.ReadString();
            Text = line.ReadString();
        }
    }
}
