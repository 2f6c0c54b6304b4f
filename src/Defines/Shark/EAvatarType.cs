/*
 * Two avatar kinds: Weapon is 0 and Cloth is 1.
 */
namespace Shark
{
    public enum EAvatarType
    {
        Weapon = 0,
        Cloth = 1,
    }
}
