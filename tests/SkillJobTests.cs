using System.Linq;
using Shark;
using Xunit;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// Skills (job 9), achievements and titles (job 13): the player data their screens read, as the
/// server's messages fill it and as their screens hear of it.
/// </summary>
public class SkillJobTests
{
    private static GC_SearchFriend_Ret.SMDAchievementUnitData Achievement(int nId, int nStatus)
    {
        GC_SearchFriend_Ret.SMDAchievementUnitData data = new GC_SearchFriend_Ret.SMDAchievementUnitData();
        data.Id = nId;
        data.Status = nStatus;
        return data;
    }

    private const string SkillWindow = "UI Root/PopUIRoot/SkillLevelUpRoot/";
    private const string Tips = "UI Root/MessageUIRoot/NoLimitUI/m_lstGameObj_2/m_lstGameObj_8/m_lstGameObj_";

    // Job 9 from the start: the main screen's menu opens the skill window, whose skill tab lists
    // the class skills with their levels: levelling the first is sent and shows the server's level,
    // levelling Whirlwind, dearer than the coins, offers the buy box and sends nothing; choosing a
    // skill for auto combat shows it, and the passive tab lists the passive skill; its power tab
    // learns Gale, sent and shown at the server's level, and refuses Storm, whose book the player
    // lacks, with a tip, sending nothing; wearing Storm, not learned, is refused (1702); the star
    // sky tab's star page describes its first skill, and its overview's breakdown window totals the
    // bag's three Star Shards (20 yang experience each). The skill tab's power icons show no power
    // learned. LiLei (school 10) has unspent talent points, and the one talent is school 20's,
    // which he cannot unlock: the talent red point stays hidden.
    [Fact]
    public void SkillWindowLevelsAndLearnsOnlyWhatThePlayerCanPay()
    {
        JobRun run = JobRun.Start("09-skills");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(14, screens.Length);
        string swordStrike = SkillWindow + "m_lstGameObj_1/m_SkillList/skill_1/Level  text=";
        Assert.Contains(swordStrike + "\"3 level\"", screens[0]);
        Assert.Contains(SkillWindow + "m_lstGameObj_1/m_SkillList/skill_2/ShenTongIcon/Icon  spriteName=\"new_jineng11\"", screens[0]);
        Assert.DoesNotContain(screens[0].Split('\n'), l => l.StartsWith(SkillWindow + "m_lstGameObj_10"));
        Assert.Contains(swordStrike + "\"4 level\"", screens[1]);
        Assert.Contains("UI Root/TipUIRoot/BuyBox", screens[2]);
        Assert.Contains(Tips + "3  text=\"#{3104}\"", screens[2]);
        Assert.EndsWith("SkillId=1000", run.Received("CG_UpgradeSkillLevel_Ask").Single());
        Assert.Contains(SkillWindow + "m_lstGameObj_1/m_lstGameObj_2  text=\"Whirlwind\"", screens[3]);
        Assert.Contains("/Name  text=\"Iron Body\"", screens[4]);
        string gale = SkillWindow + "m_lstGameObj_2/m_lstGameObj_1/ShenTong Item_0/Level  text=";
        Assert.Contains(gale + "\"0\"", screens[5]);
        Assert.Contains(gale + "\"1\"", screens[6]);
        Assert.Contains(Tips + "2  text=\"You need the skill book to learn this.\"", screens[7]);
        Assert.Contains(SkillWindow + "m_lstGameObj_2/m_lstGameObj_1/ShenTong Item_1/Level  text=\"0\"", screens[8]);
        Assert.Contains(Tips + "1  text=\"#{1702}\"", screens[9]);
        Assert.Contains(SkillWindow + "m_lstGameObj_4/m_lstGameObj_2/m_lstLabel_0  text=\"Hurls a lance of starlight at the target.\"", screens[12]);
        Assert.Contains("UI Root/PopUIRoot/StarSkyTunShi/m_lstLabel_0  text=\"60\"", screens[13]);
        Assert.EndsWith("ShenTongId=1101", run.Received("CG_UpgradeShenTongLevel_Ask").Single());
    }

    private const string Achievements = "UI Root/PopUIRoot/MainPlayPropertyRoot/m_lstGameObj_25/Class/Scroll/Grid/m_lstGameObj_7/";

    // Job 13 from the start: the character screen's achievement tab lists both achievements of a
    // class, only the achieved one with a draw button; its draw is sent and, accepted, takes the
    // button away; the title tab lists both titles, and wearing the second is sent and, accepted,
    // shows on the name board.
    [Fact]
    public void AchievementTabDrawsOnlyTheAchievedOneAndTitleTabWearsTheChosenTitle()
    {
        JobRun run = JobRun.Start("13-achievements");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(5, screens.Length);
        Assert.Contains(Achievements + "m_lstGameObj_4  text=\"First Steps\"", screens[1]);
        Assert.Contains(Achievements + "m_lstGameObj_4  text=\"Seasoned Fighter\"", screens[1]);
        Assert.Single(screens[1].Split('\n'), l => l == Achievements + "m_lstGameObj_10  (clickable)");
        Assert.EndsWith("Id=1001", run.Received("CG_RequestAchievementAward").Single());
        Assert.DoesNotContain(Achievements + "m_lstGameObj_10  (clickable)", screens[2]);

        Assert.Contains("text=\"Wanderer\"", screens[3]);
        Assert.Contains("text=\"Dragon Slayer\"", screens[3]);
        Assert.Contains("PlayerHeadInfo/m_lstGameObj_1  text=\"Wanderer\"", screens[3]);
        Assert.EndsWith("Id=130000003", run.Received("CG_ChangeTitle").Single());
        Assert.Contains("PlayerHeadInfo/m_lstGameObj_1  text=\"Dragon Slayer\"", screens[4]);
    }

    // The server's skill list replaces the player's skill slots; the class skills among them are
    // the ones auto combat uses.
    [Fact]
    public void SkillListFillsTheSkillSlotsAndMarksTheClassSkillsForAutoCombat()
    {
        PlayerData data = WorldTests.NewGameManager().PlayerDataPool;
        data.MenPaiSkills.Clear();
        data.MenPaiSkills.Add(1100);
        data.OwnSkillInfo[5].SkillId = 1400;

        GC_DispatchEventList.GC_RefreshSkillList msg = new GC_DispatchEventList.GC_RefreshSkillList();
        msg.OwnSkills.Add(new GC_SearchFriend_Ret.SMDSkill { ExId = 1000, Level = 3 });
        msg.OwnSkills.Add(new GC_SearchFriend_Ret.SMDSkill { ExId = 1100, Level = 2, Count = 4 });
        GCRefreshSkillListHandler.Execute(msg, null);

        Assert.Equal(new[] { 1000, 1100, -1 }, new[] { data.OwnSkillInfo[0].SkillId, data.OwnSkillInfo[1].SkillId, data.OwnSkillInfo[5].SkillId });
        Assert.Equal(3, data.OwnSkillInfo[0].SkillLevel);
        Assert.Equal(0, data.OwnSkillInfo[0].PriorityAutoCombat);
        Assert.Equal(2, data.OwnSkillInfo[1].SkillLevel);
        Assert.Equal(4, data.OwnSkillInfo[1].SkillCount);
        Assert.Equal(1, data.OwnSkillInfo[1].PriorityAutoCombat);
    }

    // A power's level from the server raises the power the player has, or takes the first free
    // slot for a new one; either way the power tab hears which power changed.
    [Fact]
    public void PowerLevelUpdatesItsSlotOrTakesAFreeOneAndReachesThePowerTab()
    {
        PlayerData data = WorldTests.NewGameManager().PlayerDataPool;
        data.CleanUpOwnSkillInfo();
        data.OwnSkillInfo[0].SkillId = 1100;
        data.OwnSkillInfo[1].SkillId = 1101;
        data.OwnSkillInfo[1].SkillLevel = 1;
        int nHeard = 0;
        MyEventHandler<int> onPower = id => nHeard = id;
        CEventManager.Instance.RegisterEvent(EEventType.AddSkill, onPower);

        PowerLevelFromServer(1101, 2);
        Assert.Equal(2, data.OwnSkillInfo[1].SkillLevel);
        Assert.Equal(1101, nHeard);
        PowerLevelFromServer(1102, 1);
        Assert.Equal(1102, data.OwnSkillInfo[2].SkillId);
        Assert.Equal(1, data.OwnSkillInfo[2].SkillLevel);
        Assert.Equal(1102, nHeard);
        CEventManager.Instance.UnRegisterEvent(EEventType.AddSkill, onPower);
    }

    private static void PowerLevelFromServer(int nPower, int nLevel)
    {
        GC_DispatchEventList.GC_UpgradeShenTongLevel_Ret ret = new GC_DispatchEventList.GC_UpgradeShenTongLevel_Ret();
        ret.ShenTongId = nPower;
        ret.Ret = nLevel;
        GC_UpgradeShenTongLevel_RetHandler.Execute(ret, null);
    }

    // The achievement list reaches the achievement tab; a refused claim leaves the achievement
    // claimable, an accepted one marks it drawn and tells the tab which one.
    [Fact]
    public void AchievementListAndAcceptedClaimReachTheAchievementTab()
    {
        HonorData honor = WorldTests.NewGameManager().PlayerDataPool.HonorData;
        int nUpdates = 0;
        int nDrawn = 0;
        MyEventHandler onUpdate = () => nUpdates++;
        MyEventHandler<int> onDrawn = id => nDrawn = id;
        CEventManager.Instance.RegisterEvent(EEventType.AchieveDataUpdated, onUpdate);
        CEventManager.Instance.RegisterEvent(EEventType.AchieveHasDraw, onDrawn);

        GC_SearchFriend_Ret.GC_RetAchievement list = new GC_SearchFriend_Ret.GC_RetAchievement();
        list.Data.Add(Achievement(1001, (int)HonorData.eAchvState.ACHIEVED_BUT_NOT_DRAW));
        list.Data.Add(Achievement(1002, (int)HonorData.eAchvState.UN_ACHIEVED));
        GC_RetAchievement_Handler.Execute(list, null);
        Assert.Equal(1, nUpdates);

        GC_SearchFriend_Ret.GC_RetAchievementAward award = new GC_SearchFriend_Ret.GC_RetAchievementAward();
        award.Id = 1001;
        GC_RetAchievementAward_Handler.Execute(award, null);
        Assert.Equal((int)HonorData.eAchvState.ACHIEVED_BUT_NOT_DRAW, honor.GetAchvSMDDataById(1001).Status);
        Assert.Equal(0, nDrawn);
        award.Result = 1;
        GC_RetAchievementAward_Handler.Execute(award, null);
        Assert.Equal((int)HonorData.eAchvState.ACHIEVED_AND_DRAWN, honor.GetAchvSMDDataById(1001).Status);
        Assert.Equal(1001, nDrawn);
        CEventManager.Instance.UnRegisterEvent(EEventType.AchieveDataUpdated, onUpdate);
        CEventManager.Instance.UnRegisterEvent(EEventType.AchieveHasDraw, onDrawn);
    }

    // The worn title is the server's: its list sets it, a refused change keeps it.
    [Fact]
    public void WornTitleChangesOnlyWhenTheServerAccepts()
    {
        HonorData honor = WorldTests.NewGameManager().PlayerDataPool.HonorData;
        GC_SearchFriend_Ret.GC_RetTitle titles = new GC_SearchFriend_Ret.GC_RetTitle();
        titles.CurTitle = 130000002;
        GC_RetTitle_Handler.Execute(titles, null);
        Assert.Equal(130000002, honor.CurrentTitleId);

        GC_SearchFriend_Ret.GC_RetChangeTitle change = new GC_SearchFriend_Ret.GC_RetChangeTitle();
        change.Id = 130000003;
        GC_RetChangeTitle_Handler.Execute(change, null);
        Assert.Equal(130000002, honor.CurrentTitleId);
        change.Result = 1;
        GC_RetChangeTitle_Handler.Execute(change, null);
        Assert.Equal(130000003, honor.CurrentTitleId);
    }
}
