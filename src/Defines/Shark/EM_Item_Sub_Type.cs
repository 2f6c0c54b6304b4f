/*
 * Declares one item sub-type, item_sub_type_essential, at value 0.
 */
namespace Shark
{
    public enum EM_Item_Sub_Type
    {
        item_sub_type_essential = 0,
    }
}
