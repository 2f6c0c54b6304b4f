/*
 * Reads EquipPoint as a string, MenPai as an int and Name as a string, then Quality and StarNum as
 * ints, in that order.
 */
namespace Shark
{
    public class Tab_EquipCompoundType : TableRow<Tab_EquipCompoundType>
    {
        /// <summary>
        /// EquipPoint is kept as a string, not as an int id.
        /// </summary>
        public string EquipPoint { get; private set; }
        public int MenPai { get; private set; }
        public string Name { get; private set; }
        public int Quality { get; private set; }
        public int StarNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EquipPoint = line.ReadString();
            MenPai = line.ReadInt();
            Name = line.ReadString();
            Quality = line.ReadInt();
            StarNum = line.ReadInt();
        }
    }
}
