using System.Linq;
using Xunit;

public class ShopJobTests
{
    // Job 27 as a player runs it: the mini map's rank button opens the rankings, which ask for the
    // first board of the first type; the server's rows fill the board, and the player's own entry
    // (the list's last) shows his place by his guid; the type's second board lists others only,
    // and the own row reads not ranked.
    [Fact]
    public void RankingsListTheServersBoardsAndThePlayersPlace()
    {
        JobRun run = JobRun.Start("27-rankings");

        string[] asks = run.Received("CG_RankListAsk");
        Assert.Contains(asks, a => a.Contains("Id=3 "));
        Assert.Contains("Id=5 ", asks.Last());
        string level = run.Screens[0], power = run.Screens[1];
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_0/m_lstGameObj_2  text=\"HanMeimei\"", level);
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_0/m_lstGameObj_5  text=\"900\"", level);
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_1/m_lstGameObj_2  text=\"LiLei\"", level);
        Assert.Contains("RankUI/m_lstGameObj_12  spriteName=\"paiming_02\"", level);
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_0/m_lstGameObj_2  text=\"ZhangSan\"", power);
        Assert.Contains("RankUI/m_lstGameObj_10  text=\"Not ranked\"", power);
        Assert.DoesNotMatch("m_lstGameObj_6_[0-9]/m_lstGameObj_2  text=\"LiLei\"", power);
    }
}
