/*
 * Declares one guild battle tab, GuildBattle, at value 0.
 */
namespace Shark
{
    public enum EGuildBattleTab
    {
        GuildBattle = 0,
    }
}
