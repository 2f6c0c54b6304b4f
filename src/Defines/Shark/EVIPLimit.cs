/*
 * Three limit kinds: Face is 0, Wish is 1 and XHWish is 2.
 */
namespace Shark
{
    public enum EVIPLimit
    {
        Face = 0,
        Wish = 1,
        XHWish = 2,
    }
}
