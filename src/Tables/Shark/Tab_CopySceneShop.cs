/*
 * Reads a shop row of seven ints and one bool, IsBind, in declaration order; ID is computed by
 * GetId rather than read.
 */
namespace Shark
{
    public class Tab_CopySceneShop : TableRow<Tab_CopySceneShop>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int AwardItemId { get; private set; }
        public int Component { get; private set; }
        /// <summary>
        /// AwardItemId and Component are read first, then the ConsumItemId and ConsumNum pair, then
        /// IsBind as the single bool.
        /// </summary>
        public int ConsumItemId { get; private set; }
        public int ConsumNum { get; private set; }
        public bool IsBind { get; private set; }
        public int JieLvl { get; private set; }
        public int LevelLimit { get; private set; }
        public int Score { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AwardItemId = line.ReadInt();
            Component = line.ReadInt();
            ConsumItemId = line.ReadInt();
            ConsumNum = line.ReadInt();
            IsBind = line.ReadBool();
            JieLvl = line.ReadInt();
            LevelLimit = line.ReadInt();
            Score = line.ReadInt();
        }
    }
}
