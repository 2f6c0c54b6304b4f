using System.Linq;
using Xunit;

/// <summary>
/// Jobs 24 to 26, dungeons, the world boss and PvP, as a player reaches them from the program's start.
/// </summary>
[Collection(nameof(DungeonJobTests))]
public class DungeonJobTests
{
    private const string BossList = "UI Root/PopUIRoot/WorldBossUI/MainPanel/WorldBossPanel/LeftList/Scroll View/List/";

    // The dungeon list shows both dungeons with their counts; entering one moves the player into
    // its scene, and the server's end message opens the results with its two reward items. A sweep
    // of the level 30 tier is sent from the tip and its rewards are shown; the last count used,
    // sweeping on sends nothing.
    // The daily tab's Wendao Boss opens the world boss screen on its Demon Cliff tab. The tower
    // opens on the floor after the server's last one, and challenging asks for that floor.
    [Fact]
    public void DungeonsEnterEndWithRewardsAndSweepUntilNoCountIsLeft()
    {
        JobRun run = JobRun.Start("24-dungeons");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(9, screens.Length);

        string item = "UI Root/PopUIRoot/NewActivityUI/m_lstGameObj_0/m_lstGameObj_4/m_lstGameObj_5/";
        Assert.Contains(item + "m_lstGameObj_1  text=\"Experience Trial\"\n" + item + "m_lstGameObj_2  text=\"0/2\"", screens[0]);
        Assert.Contains(item + "m_lstGameObj_1  text=\"Demon Ruins\"\n" + item + "m_lstGameObj_2  text=\"0/3\"", screens[0]);

        Assert.EndsWith(" CopySceneId=1201 Accept=false", run.Received("CG_RequestGoToCopyScene").Single());
        string rewards = "UI Root/PopUIRoot/PveCopyEndUI/m_lstGameObj_24/m_lstGameObj_1/m_lstGameObj_2/EffectPoint\n";
        Assert.Equal(2, screens[2].Split(rewards).Length - 1);

        Assert.Contains(" CopySceneId=703 Level=30 ", run.Received("CG_MopUpCopyScene_Ask").Single());
        Assert.Equal(2, screens[4].Split("UI Root/PopUIRoot/MopUpUI/m_lstGameObj_1/m_lstGameObj_2  (clickable)").Length - 1);
        Assert.Contains("text=\"#{24034}\"", screens[5]);

        Assert.Contains("WorldBossUI/MainPanel/MoXiangYaPanel/Label  text=\"Entries left today: 2\"", screens[7]);
        Assert.Contains("UI Root/PopUIRoot/TowerUI/m_lstGameObj_3  text=\"Floor 3 rewards\"", screens[8]);
        Assert.EndsWith(" TowerId=103", run.Received("CG_RequestTower").Single());
    }

    // The world boss screen lists the server's two bosses (one dead, with its countdown), and the
    // Demon Cliff tab the entries that VIP 0 allows; following one is answered and marks it; the
    // refresh revives the dead one and the death message kills it again; going to the followed one
    // moves the player beside it, where the damage list shows. Opened again, the notice tab shows
    // the server's two drop notices, then, shown again, only the one of its next answer.
    [Fact]
    public void WorldBossScreenFollowsTheServerAndGoingShowsTheDamageList()
    {
        JobRun run = JobRun.Start("25-world-boss");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(7, screens.Length);

        Assert.Contains(BossList + "1/Alive/Name  text=\"Flame LordLv.25\"", screens[0]);
        Assert.Contains(BossList + "2/Die/Name  text=\"Frost QueenLv.40\"", screens[0]);
        Assert.Contains(BossList + "2/CountDown  text=", screens[0]);
        Assert.DoesNotContain(BossList + "1/Attention\n", screens[0]);
        Assert.Contains("MoXiangYaPanel/Label  text=\"Entries left today: 2\"", screens[1]);

        Assert.EndsWith(" BossId=1 Add=true", run.Received("CG_AttentionWorldBoss_Ask").Single());
        Assert.Contains(BossList + "1/Attention\n", screens[3]);
        Assert.Contains(BossList + "2/Alive/Name  text=\"Frost QueenLv.40\"", screens[3]);
        Assert.Contains(BossList + "2/Die/Name  text=\"Frost QueenLv.40\"", screens[4]);

        Assert.EndsWith(" BossId=1", run.Received("CG_RequestGoToWorldBoss").Single());
        string damage = "MissionAndTeam/Panel/DamageStagePanel/";
        Assert.Contains(damage + "m_lstGameObj_1/Name  text=\"Han\"", screens[5]);
        Assert.Contains(damage + "m_lstGameObj_2/Name  text=\"LiLei\"", screens[5]);
        Assert.DoesNotContain(damage + "m_lstGameObj_3/Name", screens[5]);

        string notices = "WorldBossUI/MainPanel/NoticePanel/List/Scroll View/Grid/m_lstGameObj_0/Label  text=";
        Assert.Contains("[Zhao][/url] got 1 x ", Assert.Single(screens[6].Split('\n').Where(l => l.Contains(notices))));
    }

    // In a team, the battle royale's map opens, asks where the members are and takes the server's
    // places (no exception, no failed handler). The battle royale's match is sent, and its reward
    // tab shows the rank tiers. The contest lists the server's top two and LiLei's row; its match
    // button, once matching, reads cancel and cancels. The ladder shows the server's score under
    // its rank; its match is offered at its hours only (the code's own time check at the run's
    // time), and a found match is accepted.
    [Fact]
    public void PvpContestMatchesAndCancelsAndTheLadderMatchesAtItsHours()
    {
        bool ladderOpen = ActivityUtils.IsLadderActivityTime();
        JobRun run = JobRun.Start("26-pvp");
        Assert.Empty(run.Exceptions);
        Assert.NotEmpty(run.Received("CG_RequestTeamerPosits"));
        Assert.DoesNotContain("NetworkSystem: handler of", run.HostLog);
        string[] screens = run.Screens;
        Assert.Single(run.Received("CG_ChiJiMatch_Ask"));
        Assert.Contains("ChiJiMainUI/m_lstGameObj_1/m_lstLabel_0  text=\"Champion\"", screens[2]);

        string contest = "UI Root/PopUIRoot/PvPContestPanel/";
        Assert.Contains(contest + "m_lstGameObj_7/m_lstGameObj_7_0/m_lstLabel_1  text=\"Han\"", screens[3]);
        Assert.Contains(contest + "m_lstGameObj_7/m_lstGameObj_7_1/m_lstLabel_3  text=\"800\"", screens[3]);
        Assert.Contains(contest + "m_lstLabel_17  text=\"LiLei\"", screens[3]);
        Assert.Single(run.Received("CG_PvpMatch"));
        Assert.Contains(contest + "m_lstLabel_8  text=\"#{1667051}\"", screens[4]);
        Assert.Contains("PlayerName=\"LiLei\"", run.Received("CG_PvpMatchCancel").Single());
        Assert.Contains(contest + "m_lstLabel_8  text=\"#{1667050}\"", screens[5]);

        Assert.Contains("LadderMatchUI/m_lstGameObj_0/m_lstGameObj_17  text=\"Bronze\"", screens[6]);
        Assert.Contains("LadderMatchUI/m_lstGameObj_0/m_lstGameObj_18  text=\"500\"", screens[6]);
        if (ladderOpen == ActivityUtils.IsLadderActivityTime())
        {
            Assert.Equal(ladderOpen ? 1 : 0, run.Received("CG_LadderMatch_Ask").Length);
            Assert.Equal(!ladderOpen, screens[7].Contains("text=\"1662278\""));
        }
    }
}
