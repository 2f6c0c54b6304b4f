/*
 * Eight panel kinds numbered 0 to 7 under two naming styles, with None at zero also the default.
 */
namespace Shark
{
    public enum EShengLingPanelType
    {
        EShengLingPanelType_None = 0,
        EShengLingPanelType_QiangHua = 1,
        EShengLingPanelType_SanShengQianghua = 2,
        EShengLingPanelType_ShengJie = 3,
        ShengLingPanelJH = 4,
        ShengLingPanelQH = 5,
        ShengLingPanelJie = 6,
        ShengLingPanelDefault = 7,
    }
}
