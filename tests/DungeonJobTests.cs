using System.Linq;
using Xunit;

/// <summary>
/// Jobs 24 to 26, dungeons, the world boss and PvP, as a player reaches them from the program's start.
/// </summary>
public class DungeonJobTests
{
    private const string BossList = "UI Root/PopUIRoot/WorldBossUI/MainPanel/WorldBossPanel/LeftList/Scroll View/List/";

    // The world boss screen lists the server's two bosses (one dead, with its countdown); following
    // one is answered and marks it; the refresh revives the dead one and the death message kills it
    // again; going to the followed one moves the player beside it, where the damage list shows.
    [Fact]
    public void WorldBossScreenFollowsTheServerAndGoingShowsTheDamageList()
    {
        JobRun run = JobRun.Start("25-world-boss");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(4, screens.Length);

        Assert.Contains(BossList + "1/Alive/Name  text=\"Flame LordLv.25\"", screens[0]);
        Assert.Contains(BossList + "2/Die/Name  text=\"Frost QueenLv.40\"", screens[0]);
        Assert.Contains(BossList + "2/CountDown  text=", screens[0]);
        Assert.DoesNotContain(BossList + "1/Attention\n", screens[0]);

        Assert.EndsWith(" BossId=1 Add=true", run.Received("CG_AttentionWorldBoss_Ask").Single());
        Assert.Contains(BossList + "1/Attention\n", screens[1]);
        Assert.Contains(BossList + "2/Alive/Name  text=\"Frost QueenLv.40\"", screens[1]);
        Assert.Contains(BossList + "2/Die/Name  text=\"Frost QueenLv.40\"", screens[2]);

        Assert.EndsWith(" BossId=1", run.Received("CG_RequestGoToWorldBoss").Single());
        string damage = "MissionAndTeam/Panel/DamageStagePanel/";
        Assert.Contains(damage + "m_lstGameObj_1/Name  text=\"Han\"", screens[3]);
        Assert.Contains(damage + "m_lstGameObj_2/Name  text=\"LiLei\"", screens[3]);
        Assert.DoesNotContain(damage + "m_lstGameObj_3/Name", screens[3]);
    }
}
