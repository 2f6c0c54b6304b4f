/*
 * Lists three shop-purchase failure reasons, valued 0 through 2.
 */
namespace Shark
{
    public enum CG_ASK_SHOPBUY
    {
        CL_MONEY_NOT_ENOUGH = 0,
        CL_REAL_NAME_LIMIT = 1,
        CL_POCKET_SPACE_NOT_ENOUGH = 2,
    }
}
