using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection(nameof(LoginTests))]
public class LoginTests
{
    // Job 2 as a player runs it: the channel SDK's sign-in reaches the login screen, so the server
    // list and the enter button work; the server not open yet (2099) is refused with no connection,
    // and the one opened in 2020 is logged in to with the signed-in account, queued, and its
    // characters listed.
    [Fact]
    public void SignedInAccountLogsInToTheOpenServerOnly()
    {
        JobRun run = JobRun.Start("02-login",
            "1\tLocal Test Server\t127.0.0.1\t17001\t-1\t1\t0\t1\n"
            + "2\tSecond Server\t127.0.0.1\t17001\t2001010000\t2\t0\t0\n"
            + "3\tFuture Server\t127.0.0.1\t17001\t9912312359\t3\t0\t0");

        string[] logins = run.Received("Msg_CS_Ask_Login");
        Assert.Single(logins);
        Assert.Matches("strAccount=\"[0-9a-f]{32}\"", logins[0]);
        Assert.Single(Regex.Matches(run.ServerLog, "^connected ", RegexOptions.Multiline));
        Assert.Contains("MsgContentTxt  text=\"This server opens at 12-31 23:59.\"", run.Screens[1]);
        Assert.Contains("MsgContentTxt  text=\"You are number 3 in the login queue", run.Screens[2]);
        Assert.Contains("Role_2/NameLabel  text=\"WangWu\"", run.Screens[3]);
        Assert.Contains("SelectCharGuid=1002", run.Received("CG_SelectChar").Single());
    }

    // Job 3: the create screen opens with a random name of Tab_RoleName; a name holding the banned
    // word "gm" is refused by the client and never sent, the server's refusal of "Han" shows, and
    // HanMei is created and selected.
    [Fact]
    public void CreateScreenRefusesBannedNameAndCreatesTheNext()
    {
        JobRun run = JobRun.Start("03-characters");
        Assert.Empty(run.Exceptions);
        Assert.Matches("NameBg/label  text=\"[A-Za-z]*(Li|Wang|Zhao)[A-Za-z]*(Lei|Ming)", run.Screens[0]);
        string[] created = run.Received("CG_CreateChar");
        Assert.Equal(2, created.Length);
        Assert.Contains("CharName=\"Han\" ", created[0]);
        Assert.Contains("CharName=\"HanMei\" ", created[1]);
        Assert.Contains("text=\"#{11304}\"", run.Screens[2]);
        Assert.Contains("text=\"#{11303}\"", run.Screens[2]);
        Assert.Contains("SelectCharGuid=1002", run.Received("CG_SelectChar").Single());
    }

    // Job 41: switch account in the settings' account tab leaves the world for the login scene (the
    // old connection closed, the windows and the player's data gone), a new login screen signs in
    // again (a new screen: its engine label written once), and LiLei is listed and enters the world a
    // second time on a new connection.
    [Fact]
    public void SwitchAccountReturnsToLoginAndEntersAgain()
    {
        JobRun run = JobRun.Start("41-account");
        Assert.Empty(run.Exceptions);
        Assert.Single(run.Received("CG_Suggest"));
        Assert.Contains("closed by the other side", run.ServerLog);
        Assert.DoesNotContain("NewMainUI", run.Screens[3]);
        Assert.Contains("LoginUI/m_lstLabel_0  text=\"stand-in\"", run.Screens[3]);
        Assert.Contains("Role_1/NameLabel  text=\"LiLei\"", run.Screens[4]);
        Assert.Equal(2, run.Received("CG_SelectChar").Length);
    }
}
