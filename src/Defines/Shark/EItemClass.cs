/*
 * Assigns item class codes with explicit, gapped values and gives several classes many alias names
 * that compare equal. Classes 1, 18 and 19 carry most of the aliases, while 0, 2, 3, 5, 7 to 10
 * and 32 have no member, so the default value 0 names nothing.
 */
namespace Shark
{
    public enum EItemClass
    {
        ShenShou = 1,
        EIC_Shenshou = ShenShou,
        SHENSHOU = ShenShou,
        EIC_ShenShou = ShenShou,
        ItemClassShenShou = ShenShou,
        EquipShenShou = ShenShou,
        /// <summary>
        /// EIC_Mount and EIC_MyztAll also equal 1, so at run time they cannot be told apart from
        /// ShenShou.
        /// </summary>
        EIC_Mount = ShenShou,
        EIC_MyztAll = ShenShou,
        EIC_PostureBook = 4,
        EItemClass_Token = 6,
        ItemClassEquip = 11,
        ComItem = 12,
        ItemClass_Title = 13,
        EIC_Gem = 14,
        EIC_Scroll = 15,
        EItemClass_Fu = 16,
        YuanBao = 17,
        BenYuan = 18,
        EIC_Benyuan = BenYuan,
        BENYUAN = BenYuan,
        BenYuanItem = BenYuan,
        EquipBenYuan = BenYuan,
        JieYuan = 19,
        EIC_Jieyuan = JieYuan,
        EIC_JieYuan = JieYuan,
        JIEYUAN = JieYuan,
        ItemClass_JieYuan = JieYuan,
        EIClass_JieYuanEquip = JieYuan,
        JieYuanItem = JieYuan,
        /// <summary>
        /// EIC_CARD equals JieYuan, 19, like the other aliases above it.
        /// </summary>
        EIC_CARD = JieYuan,
        EIC_MiJi = 20,
        STARSOUL = 21,
        EItemClass_XingHun = STARSOUL,
        EIC_AdvancedMaterial = 22,
        EItemClass_SuiCong = 23,
        EItemClass_ShenQi = 24,
        ItemClass_Pose = 25,
        ItemClassProp = 26,
        ItemClassHole = 27,
        ItemClassStone = 28,
        ItemClassTask = 29,
        ItemClassVipCard = 30,
        ItemClassDecompound = 31,
        PetDebrisJade = 33,
    }

    /// <summary>
    /// A separate type from EItemClass, though the two names differ only in the case of the first
    /// letter.
    /// </summary>
    public enum eItemClass
    {
        // the class of the items that the bag's sale lists, which its list sorts by their equip
        // slot (TipSellItemUILogic.SellItemCompare): equipment, Tab_CommonItem's class 4
        EIC_OTHER = 4,
    }
}
