/*
 * Reads seven ints: GoldNum, then three item id and count pairs, High, Low and Must, with each id
 * read just before its count.
 */
namespace Shark
{
    public class Tab_EquipRecast : TableRow<Tab_EquipRecast>
    {
        public int GoldNum { get; private set; }
        public int HighItemId { get; private set; }
        public int HighItemNum { get; private set; }
        public int LowItemId { get; private set; }
        public int LowItemNum { get; private set; }
        public int MustItemId { get; private set; }
        public int MustItemNum { get; private set; }

        /// <summary>
        /// Because each id sits right before its count, dropping one id read would move that count
        /// into the id property and misalign every pair after it.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            GoldNum = line.ReadInt();
            HighItemId = line.ReadInt();
            HighItemNum = line.ReadInt();
            LowItemId = line.ReadInt();
            LowItemNum = line.ReadInt();
            MustItemId = line.ReadInt();
            MustItemNum = line.ReadInt();
        }
    }
}
