/*
 * Declares one color entry, TEXT_NORMAL, at 0, the enum's default value.
 */
namespace Shark
{
    public enum ColorDefine
    {
        TEXT_NORMAL = 0,
    }
}
