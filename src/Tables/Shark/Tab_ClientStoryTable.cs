/*
 * Reads one story row into its seven properties, in order: an int, a bool, an int, a float, a
 * string, an int and a final string.
 */
namespace Shark
{
    public class Tab_ClientStoryTable : TableRow<Tab_ClientStoryTable>
    {
        public int AnimationID { get; private set; }
        public bool IsShowFakeObj { get; private set; }
        /// <summary>
        /// NextId is only stored here; no lookup of another row happens in this class.
        /// </summary>
        public int NextId { get; private set; }
        public float NextPageTime { get; private set; }
        public string RoleName { get; private set; }
        public int SpeakerID { get; private set; }
        public string Story { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnimationID = line.ReadInt();
            IsShowFakeObj = line.ReadBool();
            NextId = line.ReadInt();
            NextPageTime = line.ReadFloat();
            RoleName = line.ReadString();
            SpeakerID = line.ReadInt();
            Story = line.ReadString();
        }
    }
}
