/*
 * Three sound ids numbered 0 to 2 in declaration order.
 */
namespace Shark
{
    public enum ESoundID
    {
        eSound_UIBtn = 0,
        eSound_CloseUI = 1,
        eSound_SearchBattle = 2,
    }
}
