/*
 * Reads an int ItemId and then a string SpriteName, and exposes ID by calling GetId on each access
 * instead of storing it.
 */
namespace Shark
{
    public class Tab_EmotionClass : TableRow<Tab_EmotionClass>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ItemId { get; private set; }
        public string SpriteName { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemId = line.ReadInt();
            SpriteName = line.ReadString();
        }
    }
}
