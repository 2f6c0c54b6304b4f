/*
 * Holds a model id, an effect id and two renewal cost integers, RenewNeedBindYuanBao before
 * RenewNeedYuanBao, read from one line in that order.
 */
namespace Shark
{
    public class Tab_ShouHuBase : TableRow<Tab_ShouHuBase>
    {
        public int CharModelId { get; private set; }
        public int EffectId { get; private set; }
        public int RenewNeedBindYuanBao { get; private set; }
        public int RenewNeedYuanBao { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CharModelId = line.ReadInt();
            EffectId = line.ReadInt();
            RenewNeedBindYuanBao = line.ReadInt();
            RenewNeedYuanBao = line.ReadInt();
        }
    }
}
