/*
 * USE_GATES is the single member and equals zero.
 */
namespace Shark
{
    public enum EU_ItemComponent
    {
        USE_GATES = 0,
    }
}
