/*
 * Diamond set type with no members; only its default value 0 exists.
 */
namespace Shark
{
    public enum eDiamondSetType
    {
    }
}
