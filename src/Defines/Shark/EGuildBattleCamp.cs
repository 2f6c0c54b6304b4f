/*
 * Gives the red camp, 0, and the blue camp, 1, three spellings each; EGUILDBATTLECAMP_NORMALSCENE,
 * 2, has no alias.
 */
namespace Shark
{
    public enum EGuildBattleCamp
    {
        EGuildBattleCamp_Red = 0,
        EGBC_Red = EGuildBattleCamp_Red,
        EGUILDBATTLECAMP_RED = EGuildBattleCamp_Red,
        EGuildBattleCamp_Blue = 1,
        EGBC_Blue = EGuildBattleCamp_Blue,
        EGUILDBATTLECAMP_BLUE = EGuildBattleCamp_Blue,
        EGUILDBATTLECAMP_NORMALSCENE = 2,
    }
}
