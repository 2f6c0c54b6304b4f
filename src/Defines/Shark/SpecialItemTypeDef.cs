/*
 * Special item types; only Money, value 0, is defined.
 */
namespace Shark
{
    public enum SpecialItemTypeDef
    {
        Money = 0,
    }
}
