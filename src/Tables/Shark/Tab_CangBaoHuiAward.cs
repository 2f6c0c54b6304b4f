/*
 * Reads seven integer columns per row into private-set properties; ID is taken from GetId on the
 * base row, not read from a column.
 */
namespace Shark
{
    public class Tab_CangBaoHuiAward : TableRow<Tab_CangBaoHuiAward>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int AwardIndex { get; private set; }
        public int BounuID { get; private set; }
        public int GetIndex { get; private set; }
        public int LayerId { get; private set; }
        public int MaxLevel { get; private set; }
        public int MinLevel { get; private set; }
        public int TargetPoint { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // All seven reads are ReadInt, so only their order, not any type, ties each column to
            // its property; MaxLevel is read before MinLevel.
            AwardIndex = line.ReadInt();
            BounuID = line.ReadInt();
            GetIndex = line.ReadInt();
            LayerId = line.ReadInt();
            MaxLevel = line.ReadInt();
            MinLevel = line.ReadInt();
            TargetPoint = line.ReadInt();
        }
    }
}
