/*
 * Declares a row type whose ReadColumns reads no values and stores nothing.
 */
namespace Shark
{
    public class Tab_EquipAttrRate : TableRow<Tab_EquipAttrRate>
    {
        protected override void ReadColumns(TableLine line)
        {
        }
    }
}
