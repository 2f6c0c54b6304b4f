/*
 * Four relive kinds numbered 0 to 3 in declared order.
 */
namespace Shark
{
    public enum EReliveType
    {
        ERT_Novice = 0,
        ERT_Nirvana = 1,
        ERT_BossHome = 2,
        ERT_GuildBattle = 3,
    }
}
