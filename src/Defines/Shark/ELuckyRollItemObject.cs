/*
 * Numbers five lucky roll item objects 0 to 4, with Icon first.
 */
namespace Shark
{
    public enum ELuckyRollItemObject
    {
        Icon = 0,
        Effect1 = 1,
        Effect2 = 2,
        CanUse = 3,
        NoUse = 4,
    }
}
