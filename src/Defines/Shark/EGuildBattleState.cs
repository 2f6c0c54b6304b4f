/*
 * Lists guild battle states 0 to 10 in declaration order with None first; Unknow and Close sit at
 * 9 and 10.
 */
namespace Shark
{
    public enum EGuildBattleState
    {
        None = 0,
        GuildBattleState_End = 1,
        GuildBattleState_ReadyRound = 2,
        GuildBattleState_OneRound = 3,
        GuildBattleState_TwoRoundBegin = 4,
        GuildBattleState_TwoRound = 5,
        Compete = 6,
        CheckBattle = 7,
        CompeteBattle = 8,
        GuildBattleState_Unknow = 9,
        GuildBattleState_Close = 10,
    }
}
