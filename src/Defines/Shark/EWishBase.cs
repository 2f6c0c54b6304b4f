/*
 * Three wish bases: Exp is 0, Money is 1 and XHMoney is 2.
 */
namespace Shark
{
    public enum EWishBase
    {
        Exp = 0,
        Money = 1,
        XHMoney = 2,
    }
}
