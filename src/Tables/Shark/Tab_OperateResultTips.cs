/*
 * Row type whose only column is the Tips string, read by ReadColumns.
 */
namespace Shark
{
    public class Tab_OperateResultTips : TableRow<Tab_OperateResultTips>
    {
        public string Tips { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Tips = line.ReadString();
        }
    }
}
