/*
 * Reads four ints, AttrId, AttrValue, Component and UnlockLevel, in that order; ID is computed by
 * GetId and is separate from the AttrId column.
 */
namespace Shark
{
    public class Tab_EquipFuLingAttr : TableRow<Tab_EquipFuLingAttr>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int AttrId { get; private set; }
        public int AttrValue { get; private set; }
        public int Component { get; private set; }
        public int UnlockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrId = line.ReadInt();
            AttrValue = line.ReadInt();
            Component = line.ReadInt();
            UnlockLevel = line.ReadInt();
        }
    }
}
