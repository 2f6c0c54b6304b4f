/*
 * Row type with a description id, float Distance and Down values, an item id, a name, SortId, Type
 * and TypeID ints, Unlock plus UnlockParam, and float Xangle and Yangle. Id comes from the
 * inherited GetId(). The twelve other properties are read in declaration order, with floats and
 * the string interleaved among the ints, so each column's type must match its position.
 */
namespace Shark
{
    public class Tab_FittingBase : TableRow<Tab_FittingBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int DescId { get; private set; }
        public float Distance { get; private set; }
        public float Down { get; private set; }
        public int ItemID { get; private set; }
        public string Name { get; private set; }
        public int SortId { get; private set; }
        public int Type { get; private set; }
        public int TypeID { get; private set; }
        public int Unlock { get; private set; }
        public int UnlockParam { get; private set; }
        public float Xangle { get; private set; }
        public float Yangle { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DescId = line.ReadInt();
            Distance = line.ReadFloat();
            Down = line.ReadFloat();
            ItemID = line.ReadInt();
            Name = line.ReadString();
            SortId = line.ReadInt();
            Type = line.ReadInt();
            TypeID = line.ReadInt();
            Unlock = line.ReadInt();
            UnlockParam = line.ReadInt();
            Xangle = line.ReadFloat();
            Yangle = line.ReadFloat();
        }
    }
}
