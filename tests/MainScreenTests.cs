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

    // Photo mode from the chat bar's camera button: the unlocked pose is played, the locked one
    // only shows its tip; the effects list its rows; a photo shows the result panel (job 32).
    [Fact]
    public void PhotoModePlaysTheUnlockedPoseAndShowsTheTakenPhoto()
    {
        JobRun run = JobRun.Start("32-photo");
        Assert.Empty(run.Exceptions);
        Assert.Equal(new[] { "PoseId=1" }, run.Received("CG_PlayPose").Select(l => l.Substring(l.IndexOf("PoseId="))).ToArray());
        const string ui = "UI Root/PopUIRoot/FreeViewUI/";
        string[] screens = run.Screens;
        // the pose list, the locked pose's tip, the effect list, the result panel after the photo
        string[] shown =
        {
            ui + "m_lstGameObj_10/m_lstGameObj_7/m_lstGameObj_8/m_lstGameObj_4/m_lstLabel_0  text=\"Bow\"",
            "text=\"This pose is not unlocked yet\"",
            ui + "m_lstGameObj_9/m_lstGameObj_5/m_lstGameObj_6/m_lstGameObj_3/m_lstGameObj_0  text=\"Accelerate\"",
            "\n" + ui + "m_lstGameObj_1/m_lstGameObj_43  (clickable)\n",
        };
        for (int i = 0; i < shown.Length; i++)
        {
            Assert.Contains(shown[i], screens[i + 1]);
        }
        Assert.DoesNotContain("\n" + ui + "m_lstGameObj_1\n", screens[0]);
        Assert.DoesNotContain("FreeViewUI", screens[5]);
    }
}
