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
}
