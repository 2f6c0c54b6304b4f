/*
 * Analyze logic ids numbered 0 to 19 in order. The CombatUpType entries start at 11 and hold their
 * own values; they are not aliases of the earlier names.
 */
namespace Games.GlobeDefine
{
    public enum EAnalyzeLogiceId
    {
        QIANGHUA = 0,
        TITLE = 1,
        CHIBANG = 2,
        SUICONG = 3,
        ZUOJI = 4,
        SHENBING = 5,
        XIANGQIAN = 6,
        ZHUAN = 7,
        BAOJI_SB = 8,
        SKILL = 9,
        BAOJI = 10,
        CombatUpTypeWing = 11,
        CombatUpTypeSuiCong = 12,
        CombatUpTypeMount = 13,
        CombatUpTypeShenBeng = 14,
        CombatUpTypeShenCuiAndBin = 15,
        CombatUpTypeBaoShi = 16,
        CombatUpTypePatterns = 17,
        CombatUpTypeSkill = 18,
        CombatUpTypeWeapon = 19,
    }
}
