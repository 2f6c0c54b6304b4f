using System.Linq;
using Xunit;

[Collection(nameof(WorldJobTests))]
public class WorldJobTests
{
    // Job 28 as a player runs it: the portrait's PK button opens the mode window; "all" is sent
    // once and accepted, "force" is sent once and refused, and the portrait keeps All; the music
    // switched off in the settings window is kept in the player's prefs, and reopening the window
    // keeps the remembered volume (1) for turning it on again; the display tab's Default, pressed
    // while extreme hiding is on, sets the default quality (VeryHigh, 1), not extreme hiding's Low.
    [Fact]
    public void PkModeFollowsTheServersAnswerAndTheMusicSettingIsKept()
    {
        JobRun run = JobRun.Start("28-settings");

        string[] modes = run.Received("CG_ChangePkModel");
        Assert.Equal(2, modes.Length);
        Assert.Contains("PkModelId=5 ", modes[0]);
        Assert.Contains("PkModelId=4 ", modes[1]);
        string pk = "NewMainUI/m_lstGameObj_2/m_lstGameObj_9/m_lstGameObj_23/m_lstLabel_0  text=";
        Assert.Contains(pk + "\"Peace\"", run.Screens[0]);
        Assert.Contains(pk + "\"All\"", run.Screens[2]);
        Assert.Contains("SystemMusic\tstring\t0", run.PlayerPrefs);
        Assert.Contains("BGMVolumeClose\tstring\t1", run.PlayerPrefs);
        Assert.Contains("GameFrameQuality\tstring\t1", run.PlayerPrefs);
    }

    // Job 29 as a player runs it: the server's two tips show; the flee button's box shows and
    // closes on OK, which asks the server; its move to scene 20 shows the loading screen's help
    // tip, then the main screen.
    [Fact]
    public void TipsShowTheBoxClosesOnOkAndTheMoveShowsTheLoadingScreen()
    {
        JobRun run = JobRun.Start("29-messages");

        string tips = "MessageUIRoot/NoLimitUI/m_lstGameObj_2/m_lstGameObj_8/";
        Assert.Contains(tips + "m_lstGameObj_2  text=\"Double exp tonight\"", run.Screens[0]);
        Assert.Contains(tips + "m_lstGameObj_3  text=\"Welcome back\"", run.Screens[0]);
        Assert.Contains("MessageBox/MessageBg/AffirmBtn  text=\"OK\"", run.Screens[1]);
        Assert.Single(run.Received("CG_FleeBugPostition"));
        Assert.DoesNotContain("MessageUIRoot/MessageBox", run.Screens[2]);
        Assert.Contains("UILoading/m_lstGameObj_2  text=\"Tip: ", run.Screens[2]);
        Assert.DoesNotContain("UILoading", run.Screens[3]);
        Assert.Contains("MinMapUI/m_lstGameObj_0/m_lstGameObj_4  text=\"30.40\"", run.Screens[3]);
    }

    // Job 30 as a player runs it: the creatures and the other player show their name boards; the
    // basic attack picks the Wolf and strikes it, the server's damage shows on the target board
    // and the portrait, the kill leaves its drop and takes the Wolf's board, the other player
    // leaves; auto-fight picks the Bear, and the map panel's click walks the player there.
    [Fact]
    public void CreaturesShowAreFoughtAndTheMapClickWalksThePlayer()
    {
        JobRun run = JobRun.Start("30-world");

        Assert.Contains("NPCHeadInfo/m_lstGameObj_0  text=\"Wolf\"", run.Screens[0]);
        Assert.Contains("NPCHeadInfo/m_lstGameObj_0  text=\"Bear\"", run.Screens[0]);
        Assert.Contains("PlayerHeadInfo/m_lstGameObj_0  text=\"ZhangSan\"", run.Screens[0]);
        Assert.Contains("skillId=1000 targetId=6001", run.Received("CG_SKILL_USE").Single());
        Assert.Contains("m_lstGameObj_0/m_lstGameObj_10/m_lstGameObj_6  text=\"0/500\"", run.Screens[1]);
        Assert.Contains("m_lstGameObj_2/m_lstGameObj_9/m_lstGameObj_5  text=\"3750/5000\"", run.Screens[1]);
        Assert.Contains("DropItemBoardRoot/DropItem_7001", run.Screens[1]);
        Assert.DoesNotContain("NPCHeadInfo/m_lstGameObj_0  text=\"Wolf\"", run.Screens[2]);
        Assert.DoesNotContain("text=\"ZhangSan\"", run.Screens[2]);
        Assert.Contains("ObjId=6002", run.Received("CG_SelectTarget").Last());
        Assert.Matches(@"posx=\[[0-9.]+, 20\] posz=\[[0-9.]+, 20\]", run.Received("CG_MOVE").Last());
    }

    // Job 37 as a player runs it: the mini map's GM button opens the GM console with its buttons,
    // and its complete-missions button sends its command.
    [Fact]
    public void GMConsoleOpensWithItsButtonsAndSendsItsCommand()
    {
        JobRun run = JobRun.Start("37-gm-console");

        Assert.Empty(run.Exceptions);
        Assert.Contains("PopUIRoot/GMPanel/m_lstUIButton_1  (clickable)", run.Screens[0]);
        Assert.Contains("CommandId=34 ", run.Received("CG_GMCommand").Single());
    }

    // Job 43 as a player runs it: the map panel, closed and opened again, switches to the world
    // tab with its scene button; the bag, closed and opened again, opens an item's tip.
    [Fact]
    public void WindowsOpenedAgainWorkAsWhenFirstOpened()
    {
        JobRun run = JobRun.Start("43-reopen");

        Assert.Empty(run.Exceptions);
        Assert.Contains("MiniMapPanel/m_lstGameObj_20/Btn_0/m_lstGameObj_3  text=\"Boss Valley\"", run.Screens[0]);
        Assert.Contains("TipUIRoot/TipItem/m_lstLabel_0  text=\"Mana Potion\"", run.Screens[1]);
    }
}
