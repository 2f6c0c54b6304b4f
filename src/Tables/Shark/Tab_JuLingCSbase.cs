/*
 * Reads eight columns per row, strings, integers and a boolean, with ID provided by GetId and not
 * by a column.
 */
namespace Shark
{
    public class Tab_JuLingCSbase : TableRow<Tab_JuLingCSbase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string CSName { get; private set; }
        public int FuLingId { get; private set; }
        public bool IsBoss { get; private set; }
        public string LimitDesc { get; private set; }
        public string RankDesc { get; private set; }
        public int TotalExp { get; private set; }
        public int Totaljifen { get; private set; }
        public string TowerName { get; private set; }

        /// <summary>
        /// The read types alternate, so the order must track the column order exactly; IsBoss is
        /// the only column parsed with ReadBool.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            CSName = line.ReadString();
            FuLingId = line.ReadInt();
            IsBoss = line.ReadBool();
            LimitDesc = line.ReadString();
            RankDesc = line.ReadString();
            TotalExp = line.ReadInt();
            Totaljifen = line.ReadInt();
            TowerName = line.ReadString();
        }
    }
}
