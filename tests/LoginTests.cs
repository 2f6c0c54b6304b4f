using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection(nameof(LoginTests))]
public class LoginTests
{
    // Job 2 as a player runs it: the channel SDK's sign-in reaches the login screen, so the server
    // list and the enter button work; the server not open yet is refused with no connection, and
    // the open one is logged in to with the signed-in account, queued, and its characters listed.
    [Fact]
    public void SignedInAccountLogsInToTheOpenServerOnly()
    {
        JobRun run = JobRun.Start("02-login",
            "1\tLocal Test Server\t127.0.0.1\t17001\t-1\t1\t0\t1\n"
            + "2\tSecond Server\t127.0.0.1\t17001\t-1\t2\t0\t0\n"
            + "3\tFuture Server\t127.0.0.1\t17001\t2012312359\t3\t0\t0");

        string[] logins = run.Received("Msg_CS_Ask_Login");
        Assert.Single(logins);
        Assert.Matches("strAccount=\"[0-9a-f]{32}\"", logins[0]);
        Assert.Single(Regex.Matches(run.ServerLog, "^connected ", RegexOptions.Multiline));
        Assert.Contains("MsgContentTxt  text=\"This server opens at 12-31 23:59.\"", run.Screens[1]);
        Assert.Contains("MsgContentTxt  text=\"You are number 3 in the login queue", run.Screens[2]);
        Assert.Contains("Role_2/NameLabel  text=\"WangWu\"", run.Screens[3]);
        Assert.Contains("SelectCharGuid=1002", run.Received("CG_SelectChar").Single());
    }
}
