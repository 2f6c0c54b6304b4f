/*
 * Parses a row, keyed by GetId, into six int columns and one string Name, read in a fixed order.
 */
namespace Shark
{
    public class Tab_StrengthenNeedEquipOrExp : TableRow<Tab_StrengthenNeedEquipOrExp>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ActivityID { get; private set; }
        public int FuncBaseID { get; private set; }
        public int Icon { get; private set; }
        public int LogicID { get; private set; }
        public string Name { get; private set; }
        public int SortId { get; private set; }
        public int StrID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityID = line.ReadInt();
            FuncBaseID = line.ReadInt();
            // Icon is read as an int here, unlike the string Icon of neighbouring tables, so code
            // that compares the two must not assume they share a type.
            Icon = line.ReadInt();
            LogicID = line.ReadInt();
            Name = line.ReadString();
            SortId = line.ReadInt();
            StrID = line.ReadInt();
        }
    }
}
