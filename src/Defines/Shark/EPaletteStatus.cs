/*
 * Two statuses: recommended is 0 and custom is 1.
 */
namespace Shark
{
    public enum EPaletteStatus
    {
        Status_Recommend = 0,
        Status_Custom = 1,
    }
}
