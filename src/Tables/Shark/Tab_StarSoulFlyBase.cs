/*
 * One row with a float attribute value and its attribute id, a class name, a cost, an icon, a
 * break flag, a name and an item id, read in declared order, with no ID accessor.
 */
namespace Shark
{
    public class Tab_StarSoulFlyBase : TableRow<Tab_StarSoulFlyBase>
    {
        /// <summary>
        /// Attr is a float while most other numbers here are integers, and it is read first, before
        /// AttrId.
        /// </summary>
        public float Attr { get; private set; }
        public int AttrId { get; private set; }
        public string ClassName { get; private set; }
        public int Cost { get; private set; }
        public string Icon { get; private set; }
        public bool IsBreak { get; private set; }
        public string Name { get; private set; }
        public int UseItem { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Attr = line.ReadFloat();
            AttrId = line.ReadInt();
            ClassName = line.ReadString();
            Cost = line.ReadInt();
            Icon = line.ReadString();
            IsBreak = line.ReadBool();
            Name = line.ReadString();
            UseItem = line.ReadInt();
        }
    }
}
