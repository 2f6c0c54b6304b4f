using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Welfare and activities (jobs 22, 23, 51-54), as a player reaches them from the program's start.
/// </summary>
[Collection(nameof(WelfareJobTests))]
public class WelfareJobTests
{
    private const string Days = "TopTitle/Day/SigninRewardDays  text=";
    private const string Gifts = "UI Root/PopUIRoot/NewActivityUI/m_lstGameObj_0/m_lstGameObj_10/";

    // The offline reward shows the time away, the exp and its table's exp a minute; today's
    // sign-in, then three make-ups, each refreshed by the server's mission data; the fourth day's
    // make-up is not offered once three are used; the level gift tab asks for its claim counts and
    // shows them.
    [Fact]
    public void WelfareSignsInMakesUpThreeDaysAndListsTheLevelGifts()
    {
        JobRun run = JobRun.Start("22-welfare");
        Assert.Empty(run.Exceptions);
        string[] signs = run.Received("CG_RewardType");
        Assert.Equal(4, signs.Length);
        Assert.Contains("Type=1 nParam1=1 ", signs[0]);
        Assert.All(signs.Skip(1), l => Assert.Contains("Type=1 nParam1=0 ", l));
        Assert.Single(run.Received("CG_OpenLevelGiftPanel_Ask"));
        string[] screens = run.Screens;
        Assert.Contains("UIOfflineReward/m_lstLabel_0  text=\"2#{1663132}15#{1663131}\"", screens[0]);
        Assert.Contains("UIOfflineReward/m_lstLabel_3  text=\"25.00", screens[0]);
        Assert.Contains("UIOfflineReward/m_lstLabel_8  text=\"[1851A6FF]2000/", screens[0]);
        Assert.Contains(Days + "\"Signed 0 days, 3 make-ups left\"", screens[1]);
        Assert.Contains("DailySignItem/OK/OnClickMask", screens[1]);
        Assert.Contains(Days + "\"Signed 1 days, 3 make-ups left\"", screens[2]);
        Assert.Contains("DailySignItem/BuQian/OnClickMask", screens[2]);
        Assert.Contains(Days + "\"Signed 4 days, 0 make-ups left\"", screens[4]);
        Assert.DoesNotContain("BuQian", screens[4]);
        Assert.Contains("LevelGiftTag/Bg/LabelLevel  text=\"70\"", screens[5]);
        Assert.Contains("LevelGiftTag/Bg/LabelNum  text=\"[00C200FF]#{1671037}60", screens[5]);
    }

    // The activities list the daily tab's two activities and 50 points against five tiers; the
    // reached 40-point gift is claimed, the 60-point one only shows its reward's tip. The menu's
    // festival entry opens the festival on its red packets (the New Year Red Packet), counting
    // down to the server's end (2080-01-01).
    [Fact]
    public void ActivitiesListThePointsAndClaimOnlyAReachedTier()
    {
        JobRun run = JobRun.Start("23-activities");
        Assert.Empty(run.Exceptions);
        Assert.Contains("Type=2", Assert.Single(run.Received("CG_CheckActivityNum")));
        string[] screens = run.Screens;
        Assert.Contains("text=\"Wendao Boss\"", screens[0]);
        Assert.Contains("text=\"Campsite Boss\"", screens[0]);
        Assert.Contains("NewActivityUI/m_lstGameObj_0/m_lstGameObj_12  text=\"50\"", screens[0]);
        Assert.Contains(Gifts + "Gift_5/Label  text=\"[1851a6]100", screens[0]);
        Assert.Contains("UI Root/TipUIRoot/TipItem/m_lstLabel_0  text=\"Healing Potion\"", screens[1]);
        Assert.Contains("m_lstLabel_2  text=\"New Year Red Packet\"", screens[2]);
        Match left = Regex.Match(screens[2], "SpringFestivalPanel/m_lstGameObj_2/m_lstLabel_2  text=\"(\\d+)#");
        int days = (new DateTime(2080, 1, 1) - DateTime.Now).Days;
        Assert.InRange(int.Parse(left.Groups[1].Value), days - 1, days);
    }

    // The activity page's looks button opens the activity looks over the activity page (it closes
    // itself once that page is gone): Lantern Robe and Dragon Dance, locked until look level 3;
    // Lantern Robe is worn, and the server's answer turns its wear button into take-off.
    [Fact]
    public void ActivityLooksStayOverTheActivitiesAndWearALook()
    {
        JobRun run = JobRun.Start("53-activity-looks");
        Assert.Empty(run.Exceptions);
        Assert.Contains("Type=1 ModelId=1", Assert.Single(run.Received("CG_ActivityAvatar_Ask")));
        string[] screens = run.Screens;
        Assert.Contains("UI Root/PopUIRoot/NewActivityUI", screens[1]);
        Assert.Contains("text=\"Lantern Robe\"", screens[0]);
        Assert.Contains("ActivityAvatarUI/m_lstGameObj_30  (clickable)", screens[1]);
        Assert.Contains("text=\"Look worn\"", screens[1]);
    }

    // The missed-rewards tab lists Wendao Boss from the server's mission data (two to recover);
    // its recover button opens the confirm panel on both, whose OK recovers them.
    [Fact]
    public void MissedRewardsTabListsTheMissedActivityAndRecoversIt()
    {
        JobRun run = JobRun.Start("54-missed-rewards");
        Assert.Empty(run.Exceptions);
        Assert.Contains("Type=11 nParam1=1 nParam2=1 nParam3=2", Assert.Single(run.Received("CG_RewardType")));
        string[] screens = run.Screens;
        Assert.Contains("/0/m_lstGameObj_8  text=\"Wendao Boss\"", screens[0]);
        Assert.Contains("/0/m_lstGameObj_0  text=\"Times to recover: 2\"", screens[0]);
        Assert.Contains("FindTwicePanel/m_lstGameObj_0  text=\"Recover Wendao Boss up to 2 times\"", screens[1]);
    }

    // The activity page's week plan shows its slots' times and the Guild Feast in Wednesday's
    // 20:00 slot; its name opens the feast's tip.
    [Fact]
    public void WeekPlanPlacesAnActivityInItsDayAndHourAndOpensItsTip()
    {
        JobRun run = JobRun.Start("51-week-plan");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Contains("WeekPlanUI/m_lstGameObj_5  text=\"20:00\"", screens[0]);
        Assert.Contains("WeekPlanUI/m_lstGameObj_0/2_3  text=\"Guild Feast\"", screens[0]);
        Assert.Contains("TipActivity/m_lstGameObj_2  text=\"Wednesday 20:00-21:00\"", screens[1]);
    }

    // The step rewards show the next group's five rewards (not the page's own tiers) with their
    // points and the group's levels, 101 to 200.
    [Fact]
    public void StepRewardsShowTheNextGroupsFiveRewardsAndLevels()
    {
        JobRun run = JobRun.Start("52-step-rewards");
        Assert.Empty(run.Exceptions);
        string screen = run.Screens[1];
        Assert.Contains("Reward_1/Item/ItemCountTxt  text=\"2\"", screen);
        Assert.Contains("Reward_5/Item/ItemIcon  spriteName=\"spiritgem\"", screen);
        Assert.Contains("Reward_5/Points  text=\"[1851a6]100", screen);
        Assert.Contains("m_lstGameObj_0  text=\"[1851a6]101#{1669133}[1c2832]-[1851a6]200", screen);
    }

    // Job 50 as a player runs it: the festival's packet, its score reached, previews its golden
    // form (the row of Parm 2 beside it); the upgrade's box names its cost, and OK asks for it.
    [Fact]
    public void RedPacketPreviewsItsGoldenFormAndAsksForTheUpgrade()
    {
        JobRun run = JobRun.Start("50-red-packets");
        Assert.Empty(run.Exceptions);
        string packet = "SpringFestivalPanel/m_lstGameObj_2/m_lstGameObj_0/m_lstGameObj_1/";
        string[] screens = run.Screens;
        Assert.Contains(packet + "m_lstLabel_2  text=\"New Year Red Packet\"", screens[0]);
        Assert.Contains(packet + "m_lstLabel_2  text=\"Golden New Year Red Packet\"", screens[1]);
        Assert.Contains(packet + "m_lstGameObj_3/m_lstGameObj_0/ItemCountTxt  text=\"5\"", screens[1]);
        Assert.Contains("MsgContentTxt  text=\"Upgrade it to the golden red packet for 100 diamonds?\"", screens[2]);
        Assert.Contains("SelectIndex=1 BuyNum=0 ReqType=2", Assert.Single(run.Received("CG_TimeLimitActivity_Ask")));
    }
}
