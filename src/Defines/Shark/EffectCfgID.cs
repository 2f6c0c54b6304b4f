/*
 * Five hover effect ids: green is 0, blue 1, purple 2, red 3 and orange 4.
 */
namespace Shark
{
    public enum EffectCfgID
    {
        Item_Green_Hover = 0,
        Item_Blue_Hover = 1,
        Item_Purple_Hover = 2,
        Item_Red_Hover = 3,
        Item_Orange_Hover = 4,
    }
}
