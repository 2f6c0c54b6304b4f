/*
 * Holds one row of four integer columns, Dic, LevelLimit, MoneyNum and StrDic, read in that order,
 * with the ID given by the base row's GetId.
 */
namespace Shark
{
    public class Tab_YuanBaoInvest : TableRow<Tab_YuanBaoInvest>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int Dic { get; private set; }
        public int LevelLimit { get; private set; }
        public int MoneyNum { get; private set; }
        public int StrDic { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Dic = line.ReadInt();
            LevelLimit = line.ReadInt();
            MoneyNum = line.ReadInt();
            StrDic = line.ReadInt();
        }
    }
}
