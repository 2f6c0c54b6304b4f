using System;
using Shark;
using Xunit;

/// <summary>
/// Guild and marriage (jobs 17, 18), as a player reaches them from the program's start.
/// </summary>
[Collection(nameof(GuildJobTests))]
public class GuildJobTests
{
    private const string List = "UI Root/PopUIRoot/GuildUI/m_lstGameObj_6/";

    // The guild entry lists the server's guilds and applies to the first; of three names only the
    // one of 2 to 5 characters is sent, and its answer opens the guild window; the boss, the
    // warehouse (with the bag's helm donated from its tip) and a lucky packet follow.
    [Fact]
    public void GuildListApplyCreateBossWarehouseAndLuckyPacket()
    {
        JobRun run = JobRun.Start("17-guild");
        Assert.Empty(run.Exceptions);
        Assert.Contains("GuildId=301", Assert.Single(run.Received("CG_ApplyPlayerGuild")));
        Assert.Contains("GuildName=\"Fenix\" GuildDesc=\"Welcome to our guild.\"", Assert.Single(run.Received("CG_CreateGuild")));
        Assert.Single(run.Received("CG_GetGuildBossData"));
        Assert.Contains("ItemGuid=7101", Assert.Single(run.Received("CG_DonationToGuildWarehouse_Ask")));
        Assert.Contains("Op=3 Guid=401", Assert.Single(run.Received("CG_OpGuildLuckyPacket")));
        string[] screens = run.Screens;
        Assert.Contains(List + "301/m_lstLabel_1  text=\"Dragons\"", screens[0]);
        Assert.Contains(List + "302/m_lstLabel_1  text=\"Tigers\"", screens[0]);
        Assert.Contains("GuildChooseUI/m_lstGameObj_10/m_lstGameObj_4/GuildNameLabel  text=\"Fenix\"", screens[4]);
        Assert.Contains("TipUIRoot/GuildBoss/m_lstLabel_0  text=\"1/5\"", screens[5]);
        Assert.Contains("TipUIRoot/GuildBoss/m_lstLabel_5  text=\"Forest Troll LV.3\"", screens[5]);
        Assert.Contains("Leather Helm\"", screens[8]);
        Assert.Contains("GuildLuckyPacket/m_lstLabel_11  text=\"Taken 1/5, of 100 gold\"", screens[11]);
    }

    // The matchmaker, reached from the map panel's NPC list, opens her window and through it the
    // proposal window, which offers the friend HanMeimei and proposes to her; HanMeimei's own
    // proposal shows in the proposal box, whose OK accepts it. The marriage's bond window leads to
    // the wedding booking, whose slot is booked, and the booking's answer shows the booked time; from
    // the slot's start, 23:50, the code refuses the booking (tip 34566) and sends nothing. The
    // clock is read as the code reads it, before and after the run (at most eight minutes, so never
    // across both 23:50 and midnight); a run across 23:50 asserts neither.
    [Fact]
    public void MarriageFromTheMatchmakerProposeAndAccept()
    {
        Func<bool> slotStarted = () =>
        {
            DateTime now = TimeCheckHelp.GetCurServerDateTime();
            return now.Hour * 10000 + now.Minute * 100 + now.Second >= 235000;
        };
        bool late = slotStarted();
        JobRun run = JobRun.Start("18-marriage");
        Assert.Empty(run.Exceptions);
        Assert.Contains(run.Received("CG_SelectTarget"), l => l.Contains("ObjId=6001"));
        Assert.Contains("MarryType=3 OtherGuid=1002", Assert.Single(run.Received("CG_MyMarry_Ask")));
        Assert.Contains("RetType=16", Assert.Single(run.Received("CG_RequestMarry_Ret")));
        string[] screens = run.Screens;
        Assert.Contains("UI Root/PopUIRoot/MarryHongNiang/m_lstGameObj_1  (clickable)", screens[1]);
        Assert.Contains("MarryAskPanel/m_lstGameObj_4/m_lstGameObj_7/1002  text=\"HanMeimei\"", screens[3]);
        Assert.Contains("WoMenJieHunBa/m_lstGameObj_0  text=\"HanMeimei asks to marry you.\"", screens[4]);
        Assert.Contains("MarryYuYue/m_lstGameObj_1/0/1  text=\"23:50-23:59\"", screens[6]);
        if (late == slotStarted())
        {
            if (late)
            {
                Assert.Empty(run.Received("CG_OrderWedding_Ask"));
                Assert.Contains("text=\"#{34566}\"", screens[7]);
            }
            else
            {
                Assert.Contains("TimeId=0", Assert.Single(run.Received("CG_OrderWedding_Ask")));
                Assert.Matches("YuYueChengGong/m_lstGameObj_2  text=\"Your wedding with HanMeimei is booked for [^\"]*23:50[.]\"", screens[7]);
            }
        }
    }
}
