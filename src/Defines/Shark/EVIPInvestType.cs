/*
 * EVIT_Lv1 is 1, matching its name, and zero is unnamed.
 */
namespace Shark
{
    public enum EVIPInvestType
    {
        EVIT_Lv1 = 1,
    }
}
