/*
 * Reads an int Class followed by two strings, Name and SpriteName, in that order; no Id property
 * is exposed.
 */
namespace Shark
{
    public class Tab_EmotionBase : TableRow<Tab_EmotionBase>
    {
        public int Class { get; private set; }
        public string Name { get; private set; }
        public string SpriteName { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Class = line.ReadInt();
            Name = line.ReadString();
            SpriteName = line.ReadString();
        }
    }
}
