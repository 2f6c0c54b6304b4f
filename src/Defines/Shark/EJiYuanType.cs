/*
 * Numbers nine JiYuan types 0 to 8 in declaration order, ending with JIYUAN.
 */
namespace Shark
{
    public enum EJiYuanType
    {
        SEVEN_DAY = 0,
        QIN_JIAO_TU_CHENG = 1,
        WISH = 2,
        DINNER_SKETCH = 3,
        FIRST_CLASS_REBATE = 4,
        ZHUANSHOUHUI = 5,
        PET_SCHOOL = 6,
        LADDER = 7,
        JIYUAN = 8,
    }
}
