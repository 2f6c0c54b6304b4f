using System.Linq;
using Xunit;

/// <summary>
/// Job 8, the character panels, as a player reaches them from the program's start.
/// </summary>
[Collection(nameof(CharacterJobTests))]
public class CharacterJobTests
{
    // The panel shows the server's attributes; the same name is refused by the client, the new one
    // is sent and shows on the name board; the school-change token sends school 20; the change-job
    // window's next button asks for the stage after the one whose missions are done; the server's
    // details of ZhangSan open his details window. The school change lists its conditions.
    [Fact]
    public void PanelRenameSchoolChangeJobAndAnotherPlayersDetails()
    {
        JobRun run = JobRun.Start("08-character");
        Assert.Empty(run.Exceptions);
        string[] screens = run.Screens;
        Assert.Equal(8, screens.Length);

        Assert.Contains("MainPlayPropertyRoot/m_lstGameObj_1/0/ValueLabel  text=\"5000\"", screens[0]);
        Assert.Contains("MainPlayPropertyRoot/m_lstGameObj_7  text=\"lv.30\"", screens[0]);
        Assert.Contains("Name=\"LiLeiHan\"", Assert.Single(run.Received("CG_ChangeName_Ask")));
        Assert.Contains("PlayerHeadInfo/m_lstGameObj_0  text=\"LiLeiHan\"", screens[3]);
        Assert.Contains("ChangeMenPaiUI/m_lstGameObj_4/2/Desc  text=\"Be in Town\"", screens[4]);
        Assert.Contains("MenPai=20 ItemGuid=7101", Assert.Single(run.Received("CG_ChangeMenPai_Ask")));
        Assert.Contains("MissionId=2002", Assert.Single(run.Received("CG_NextChangeJobStage_Ask")));
        Assert.Contains("TipUIRoot/PlayerDetail/m_lstGameObj_0  text=\"ZhangSan\"", screens[7]);
        Assert.Contains("TipUIRoot/PlayerDetail/m_lstGameObj_1  text=\"40\"", screens[7]);
    }

    // Job 39 as a player runs it: the skill bar's analysis button opens the suggestion list (TipUp),
    // which reads what the button sets: a row for each improvement the player can make (the wing's
    // practice, with its feathers in the bag) and the analysis; the wing row opens the wing window.
    [Fact]
    public void AnalysisButtonListsThePlayersImprovementsAndOpensTheWings()
    {
        JobRun run = JobRun.Start("39-analyze");
        Assert.Empty(run.Exceptions);

        string rows = "TipUIRoot/TipUp/m_lstGameObj_0/m_lstGameObj_1(Clone)/m_lstGameObj_1(Clone)_0  text=";
        Assert.Contains(rows + "\"Wings\"", run.Screens[1]);
        Assert.Contains(rows + "\"Power analysis\"", run.Screens[1]);
        Assert.DoesNotContain("TipUIRoot/TipUp", run.Screens[2]);
        Assert.Contains("WingUI/m_lstGameObj_1/ItemCountTxt  text=\"[ffffff]10[-][ffffff]/1\"", run.Screens[2]);
    }

    // Job 44 as a player runs it: the character panel's title button opens the title list, which
    // puts the "no title" entry (Tab_TitleBase row 0) first and, once the server's titles come, lists
    // them after it.
    [Fact]
    public void TitleButtonListsNoTitleFirstThenTheServersTitles()
    {
        JobRun run = JobRun.Start("44-title-list");
        Assert.Empty(run.Exceptions);

        string list = run.Screens[0];
        string item = "MainPlayPropertyRoot/m_lstGameObj_9/m_lstGameObj_1/m_lstGameObj_2/m_lstGameObj_3  text=";
        int none = list.IndexOf(item + "\"No title\"");
        int wanderer = list.IndexOf(item + "\"Wanderer\"");
        Assert.True(none >= 0 && none < wanderer && wanderer < list.IndexOf(item + "\"Dragon Slayer\""));
    }
}
