/*
 * Two enums whose names differ only by case, each with one zero member.
 */
namespace Shark
{
    public enum ESoundEffectID
    {
        EID_SellItem = 0,
    }

    public enum ESoundEffectId
    {
        ButtonClick = 0,
    }
}
