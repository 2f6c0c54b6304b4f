using System.Linq;
using Shark;
using Xunit;

/// <summary>
/// Job 5, missions and the NPC dialogue, as a player reaches them from the program's start; and
/// the mission tables as the game reads them.
/// </summary>
public class MissionJobTests
{
    private const string Tracker = "MissionAndTeam/Panel/MissionRoot/m_lstGameObj_1/";

    // The tracker lists the two held missions (1003 waits for 1001's commit); the mission list's
    // main tab shows 1001's reward, its branch tab lists both; the tracker's 1001 walks to the
    // Elder, whose dialogue hands it in, and once the server commits it the Elder offers 1003,
    // which is accepted and tracked.
    [Fact]
    public void TrackerWalksToTheElderWhoTakesOneMissionAndGivesTheNext()
    {
        JobRun run = JobRun.Start("05-missions");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(6, screens.Length);

        Assert.Contains(Tracker + "MissionItem_0/m_lstGameObj_0  text=\"[FFC918]Find the Elder\"", screens[0]);
        Assert.Contains(Tracker + "MissionItem_1/m_lstGameObj_1  text=\"Wolves slain [1C8CE9]2/5[-]\"", screens[0]);
        Assert.DoesNotContain("The Lost Ring", screens[0]);

        string[] listed = screens[2].Split('\n').Where(l => l.StartsWith("UI Root/PopUIRoot/MissionRoot/")
            && (l.EndsWith("/m_lstGameObj_0  text=\"Find the Elder\"") || l.EndsWith("/m_lstGameObj_0  text=\"Wolves at the Gate\""))).ToArray();
        Assert.Equal(2, listed.Length);
        Assert.Contains("MissionRoot/m_lstGameObj_4/m_lstGameObj_0/m_lstGameObj_8/item_1/ItemIcon  spriteName=\"hppotion\"", screens[1]);

        Assert.Contains("NpcDialogRoot/m_lstGameObj_1  text=\"You found me. Well done.\"", screens[3]);
        Assert.Contains("missionId=1001 ", run.Received("CG_MissionComplete").Single());
        Assert.Contains("NpcDialogRoot/m_lstGameObj_1  text=\"I lost my ring by the river. Will you find it?\"", screens[4]);
        Assert.Contains("missionId=1003 ", run.Received("CG_MissionAccept").Last());
        Assert.Contains(Tracker + "MissionItem_0/m_lstGameObj_1  text=\"Find the ring\"", screens[5]);
    }

    // A list column whose header has no number is one column: the columns after it keep their
    // values (Tab_MissionBase's PassMissionCostList, the section rewards' item lists).
    [Fact]
    public void ListColumnWithoutNumberReadsOneColumn()
    {
        DataInstance<Tab_MissionSectionReward>.Instance.Load(
            "id\tIcon\tName\tRewardItemIDList\tRewardItemNumList\tRewardTips\tSectionDesc\tSectionOrder\tShowEffectList\n"
            + "1\t\t[f5de98]The Village\t-1\t0\t-1\tHelp the villagers.\tChapter 1\t0\n");

        Tab_MissionSectionReward row = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(1);
        Assert.Equal(new[] { -1 }, row.RewardItemIDList);
        Assert.Equal(new[] { 0 }, row.RewardItemNumList);
        Assert.Equal("Help the villagers.", row.SectionDesc);
        Assert.Equal("Chapter 1", row.SectionOrder);
    }
}
