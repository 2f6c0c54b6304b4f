/*
 * Rows carry only an id from GetId; ReadColumns reads no columns.
 */
namespace Shark
{
    public class Tab_ItemGiftBase : TableRow<Tab_ItemGiftBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        protected override void ReadColumns(TableLine line)
        {
        }
    }
}
