/*
 * VIP types E_FUWEN and E_TONGMENG, numbered 0 and 1.
 */
namespace Shark
{
    public enum VIPTYPE
    {
        E_FUWEN = 0,
        E_TONGMENG = 1,
    }
}
