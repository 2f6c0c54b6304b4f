/*
 * The lowercase member success is the only value, zero, and so the default.
 */
namespace Shark
{
    public enum EOppoRetType
    {
        success = 0,
    }
}
