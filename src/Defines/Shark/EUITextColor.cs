/*
 * Only EWhiteWord1, with value 1, is named, and zero has none.
 */
namespace Shark
{
    public enum EUITextColor
    {
        EWhiteWord1 = 1,
    }
}
