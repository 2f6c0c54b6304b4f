/*
 * Class ids; CLASS_EQUIP is 4 and no other value is named.
 */
namespace Shark
{
    public enum enumClass_ID
    {
        CLASS_EQUIP = 4,
    }
}
