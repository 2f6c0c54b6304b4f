/*
 * Character is the only experience type and equals zero.
 */
namespace Shark
{
    public enum E_ExpType
    {
        Character = 0,
    }
}
