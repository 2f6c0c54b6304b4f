/*
 * Role action types; only Defualt, value 0, is defined.
 */
namespace Shark
{
    public enum RoleActionType
    {
        Defualt = 0,
    }
}
