/*
 * Lists two item subclasses, numbered 0 and 1.
 */
namespace Shark
{
    public enum EItemSubclass
    {
        EItemSubclass_CupilPotion = 0,
        EItemSubclass_Star = 1,
    }
}
