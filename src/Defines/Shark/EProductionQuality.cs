/*
 * Blue is the only quality member and equals zero.
 */
namespace Shark
{
    public enum EProductionQuality
    {
        Blue = 0,
    }
}
