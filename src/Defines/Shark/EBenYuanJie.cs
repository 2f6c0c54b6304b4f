/*
 * Numbers fifteen BenYuan tiers from zero, so EBYJ_One is 0 and EBYJ_Fifteen is 14: each value is
 * its ordinal minus one.
 */
namespace Shark
{
    public enum EBenYuanJie
    {
        EBYJ_One = 0,
        EBYJ_Two = 1,
        EBYJ_Three = 2,
        EBYJ_Four = 3,
        EBYJ_Five = 4,
        EBYJ_Six = 5,
        EBYJ_Seven = 6,
        EBYJ_Eight = 7,
        EBYJ_Nine = 8,
        EBYJ_Ten = 9,
        EBYJ_Eleven = 10,
        EBYJ_Twelve = 11,
        EBYJ_Thirteen = 12,
        EBYJ_Fourteen = 13,
        EBYJ_Fifteen = 14,
    }
}
