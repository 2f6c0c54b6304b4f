/*
 * Reads thirteen ints: four ID and value pairs, Attribute0 through Attribute3, followed by
 * Component, JieLvl, ModelId, RMBAttribute and StarCount.
 */
namespace Shark
{
    public class Tab_EquipAttr : TableRow<Tab_EquipAttr>
    {
        /// <summary>
        /// The attribute slots are fixed, named pairs rather than lists, so each slot's ID is read
        /// just before its value; a fifth slot would need a new property pair and two new reads in
        /// the matching place.
        /// </summary>
        public int Attribute0ID { get; private set; }
        public int Attribute0Value { get; private set; }
        public int Attribute1ID { get; private set; }
        public int Attribute1Value { get; private set; }
        public int Attribute2ID { get; private set; }
        public int Attribute2Value { get; private set; }
        public int Attribute3ID { get; private set; }
        public int Attribute3Value { get; private set; }
        public int Component { get; private set; }
        public int JieLvl { get; private set; }
        public int ModelId { get; private set; }
        public int RMBAttribute { get; private set; }
        public int StarCount { get; private set; }

        /// <summary>
        /// All thirteen reads use ReadInt, so none of these properties can hold a fractional value.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            Attribute0ID = line.ReadInt();
            Attribute0Value = line.ReadInt();
            Attribute1ID = line.ReadInt();
            Attribute1Value = line.ReadInt();
            Attribute2ID = line.ReadInt();
            Attribute2Value = line.ReadInt();
            Attribute3ID = line.ReadInt();
            Attribute3Value = line.ReadInt();
            Component = line.ReadInt();
            JieLvl = line.ReadInt();
            ModelId = line.ReadInt();
            RMBAttribute = line.ReadInt();
            StarCount = line.ReadInt();
        }
    }
}
