/*
 * Turns one table line into a row of chat limit values: ReadColumns takes four floats, seven ints
 * and one string off the line in a fixed sequence and stores each in a property that only this
 * class can set.
 */
namespace Shark
{
    public class Tab_ChatLimit : TableRow<Tab_ChatLimit>
    {
        public float HighVolLimit { get; private set; }
        public int ItemLimit { get; private set; }
        public int LevelLimit { get; private set; }
        public float MaxSpeechDuration { get; private set; }
        public string Name { get; private set; }
        public int ReplaceItemCount { get; private set; }
        public int ReplaceItemId { get; private set; }
        public float TimeLimit { get; private set; }
        public int UseItemNumber { get; private set; }
        public int VIPLevel { get; private set; }
        public float VIPTimeLimit { get; private set; }
        public int VitalityLimit { get; private set; }

        /// <summary>
        /// The reads take no column name or index, so the call order alone decides which value
        /// lands where; swapping two lines, such as TimeLimit and VIPTimeLimit, silently exchanges
        /// their values.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            HighVolLimit = line.ReadFloat();
            ItemLimit = line.ReadInt();
            LevelLimit = line.ReadInt();
            MaxSpeechDuration = line.ReadFloat();
            Name = line.ReadString();
            ReplaceItemCount = line.ReadInt();
            ReplaceItemId = line.ReadInt();
            TimeLimit = line.ReadFloat();
            UseItemNumber = line.ReadInt();
            VIPLevel = line.ReadInt();
            VIPTimeLimit = line.ReadFloat();
            VitalityLimit = line.ReadInt();
        }
    }
}
