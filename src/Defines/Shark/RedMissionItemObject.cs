/*
 * Indexes 0 to 4 of a red mission item's child objects.
 */
namespace Shark
{
    public enum RedMissionItemObject
    {
        Icon = 0,
        Effect1 = 1,
        Effect2 = 2,
        BtnGoto = 3,
        YiLingQu = 4,
    }
}
