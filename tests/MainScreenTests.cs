using System.Linq;
using Xunit;

/// <summary>
/// The main screen, as job 4 reaches it from the program's start.
/// </summary>
[Collection(nameof(MainScreenTests))]
public class MainScreenTests
{
    private const string Hud = "UI Root/BaseUIRoot/NewMainUI/m_lstGameObj_2/m_lstGameObj_9/";

    // Entering the world opens the main screen; the server's attributes, exp and level-up, sent
    // once it shows, reach its HP, exp bar, level label and chat; the mini map opens the map
    // panel; both menus list the entries of their tables that the server's function bits open.
    [Fact]
    public void MainScreenOpensAfterEnteringTheWorldAndFollowsTheServer()
    {
        JobRun run = JobRun.Start("04-main-screen");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(4, screens.Length);

        string last = screens[1];
        Assert.Contains(Hud + "m_lstGameObj_5  text=\"4000/5000\"", last);
        Assert.Contains(Hud + "m_lstGameObj_1  text=\"31\"", last);
        Assert.Contains("/m_lstGameObj_34/m_lstGameObj_2  text=\"6.66%\"", last);
        Assert.Contains("MainChat/Scroll View/Table/m_lstGameObj_2/m_lstGameObj_0  text=\"Reached level 31", last);

        Assert.Contains("\nUI Root/PopUIRoot/MiniMapPanel\n", screens[2]);
        string menu = screens[3];
        foreach (string entry in new[] { "Menu", "Welfare", "Activities", "Recharge", "Pets", "WorldBoss", "PvP" })
        {
            Assert.Contains("MinMapUI/m_lstGameObj_15/m_lstGameObj_0/" + entry + "  (clickable)", menu);
        }
        string[] bottom = menu.Split('\n').Where(l => l.Contains("/m_lstGameObj_56/m_lstGameObj_4/") && l.EndsWith("/m_lstUIButton_0  (clickable)")).ToArray();
        Assert.Equal(21, bottom.Length);
        Assert.Contains(bottom, l => l.Contains("/Settings/"));
    }

    // A function closed at entry hides its skill-bar button; once the server opens it, its unlock
    // screen shows the row's name and the function window flies its icon to the button (job 31).
    [Fact]
    public void OpenedFunctionShowsItsUnlockScreenAndAClosedOneItsButtonHidden()
    {
        JobRun run = JobRun.Start("31-function-open");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        const string bar = "UI Root/BaseUIRoot/NewMainUI/m_lstGameObj_5/m_lstGameObj_42/SkillPanel/SkillPanel/layermask/";

        Assert.Contains("\n" + bar + "Attack\n", screens[0]);
        Assert.DoesNotContain("\n" + bar + "AutoCombat\n", screens[0]);
        Assert.Contains("UI Root/PopUIRoot/ShowFunctionUI/m_lstLabel_2  text=\"Auto Combat\"", screens[1]);
        Assert.Contains("\nUI Root/TipUIRoot/OpenFunctionUI\n", screens[2]);
        Assert.Contains("\n" + bar + "AutoCombat\n", screens[3]);
        Assert.DoesNotContain("Tab_FunctionBase", run.HostLog);
    }
}
