/// <summary>
/// Holds kill scores, stage and score progress, and experience as public fields, all set to zero by
/// the constructor through the private CleanUp.
/// </summary>
public class BrawlCSData
{
    public int PlayerKillScore;
    public int MonsterKillScore;
    public int CurStage;
    public int TotalStage;
    public int CurScore;
    public int TotalScore;
    public long Exp;

    public BrawlCSData()
    {
        CleanUp();
    }

    private void CleanUp()
    {
        PlayerKillScore = 0;
        MonsterKillScore = 0;
        CurStage = 0;
        TotalStage = 0;
        CurScore = 0;
        TotalScore = 0;
        Exp = 0;
    }
}
