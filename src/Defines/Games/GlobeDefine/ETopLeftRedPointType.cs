/*
 * Top-left red point kinds, numbered 0 to 22 in declaration order, with no aliases.
 */
namespace Games.GlobeDefine
{
    public enum ETopLeftRedPointType
    {
        TopLeftRed_HeCheng = 0,
        TopLeftRed_Role = 1,
        TopLeftRed_ShenBingUp = 2,
        TopLeftRed_stretch = 3,
        TopLeftRed_Stone = 4,
        TopLeftRed_Blood = 5,
        TopLeftRed_XingHun = 6,
        TopLeftRed_JING = 7,
        TopLeftRed_Cards = 8,
        TopLeftRed_XunYang = 9,
        TopLeftRed_StarAll = 10,
        TopLeftRed_RuNeng = 11,
        TopLeftRed_Guild = 12,
        TopLeftRed_Wing = 13,
        TopLeftRed_JuHun = 14,
        TopLeftRed_Avatar = 15,
        TopLeftRed_ShenShou = 16,
        TopLeftRed_BenYuan = 17,
        TopLeftRed_LingBao = 18,
        TopLeftRed_JieYuan = 19,
        TopLeftRed_Blessings = 20,
        TopLeftRed_Diamond = 21,
        /// <summary>
        /// The last entry, at 22, which equals the number of entries declared before it.
        /// </summary>
        TopLeftRed_RealMax = 22,
    }
}
