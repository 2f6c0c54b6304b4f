/*
 * Four button kinds numbered 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum EXingHunBtnType
    {
        EXBT_ZHUANJING = 0,
        EXBT_PEIYANG = 1,
        EXBT_HUANHUA = 2,
        EXBT_TEZHI = 3,
    }
}
