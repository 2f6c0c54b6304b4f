/*
 * Declares one text color, White, at 0, which is also the enum's default.
 */
namespace Shark
{
    public enum ColorTextDefine
    {
        White = 0,
    }
}
