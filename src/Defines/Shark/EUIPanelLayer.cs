/*
 * One int constant, DiablogUI, equal to zero.
 */
namespace Shark
{
    public static class EUIPanelLayer
    {
        public const int DiablogUI = 0;
    }
}
