/*
 * OTHER is the only member and holds zero.
 */
namespace Shark
{
    public enum EventCountType
    {
        OTHER = 0,
    }
}
