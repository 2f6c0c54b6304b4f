/*
 * Declares one Huodong type, EMH_EveryDayShop, valued 0.
 */
namespace Shark
{
    public enum EMHuodongType
    {
        EMH_EveryDayShop = 0,
    }
}
