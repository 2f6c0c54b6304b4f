/*
 * Holds one table row of four integer columns; Id is not one of them but comes from the base row's
 * GetId.
 */
namespace Shark
{
    public class Tab_XianYuShengHuiBase : TableRow<Tab_XianYuShengHuiBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int DicId { get; private set; }
        public int EndId { get; private set; }
        public int StartId { get; private set; }
        public int StartWordLevelMd { get; private set; }

        /// <summary>
        /// StartId and EndId are read as plain integers, and nothing here checks their relative
        /// order.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            DicId = line.ReadInt();
            EndId = line.ReadInt();
            StartId = line.ReadInt();
            StartWordLevelMd = line.ReadInt();
        }
    }
}
