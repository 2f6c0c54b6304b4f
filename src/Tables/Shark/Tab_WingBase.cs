/*
 * Parses one wing row, keyed by GetId, from eighteen columns in a fixed order: three attribute id
 * and value pairs, break and pay item columns, level data, two float speeds, a name and power
 * limits. The reads are positional, so each column's type reader and its place must match the
 * line.
 */
namespace Shark
{
    public class Tab_WingBase : TableRow<Tab_WingBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        /// <summary>
        /// The attribute pairs are read as ID then Value for slots 0, 1 and 2; nothing here links
        /// each ID to its value beyond this order.
        /// </summary>
        public int Attribute0ID { get; private set; }
        public int Attribute0Value { get; private set; }
        public int Attribute1ID { get; private set; }
        public int Attribute1Value { get; private set; }
        public int Attribute2ID { get; private set; }
        public int Attribute2Value { get; private set; }
        public int BreakItem { get; private set; }
        public int BreakItemID { get; private set; }
        public int FloorLevel { get; private set; }
        public float FlySpeed { get; private set; }
        public int LevelLimit { get; private set; }
        public string Name { get; private set; }
        public int PayItem { get; private set; }
        public int PayItemID { get; private set; }
        public float QuickenFlySpeed { get; private set; }
        public int StateLevel { get; private set; }
        public int WingPowerMax { get; private set; }
        public int WingPowerRecover { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Attribute0ID = line.ReadInt();
            Attribute0Value = line.ReadInt();
            Attribute1ID = line.ReadInt();
            Attribute1Value = line.ReadInt();
            Attribute2ID = line.ReadInt();
            Attribute2Value = line.ReadInt();
            BreakItem = line.ReadInt();
            BreakItemID = line.ReadInt();
            FloorLevel = line.ReadInt();
            // FlySpeed and QuickenFlySpeed are the only float columns, read with ReadFloat between
            // int columns.
            FlySpeed = line.ReadFloat();
            LevelLimit = line.ReadInt();
            Name = line.ReadString();
            PayItem = line.ReadInt();
            PayItemID = line.ReadInt();
            QuickenFlySpeed = line.ReadFloat();
            StateLevel = line.ReadInt();
            WingPowerMax = line.ReadInt();
            WingPowerRecover = line.ReadInt();
        }
    }
}
