/*
 * Holds a set of experience-stage counters and values. The constructor resets them so that the
 * three Str fields start at -1 and every other field starts at zero.
 */
using Shark;

public class ExpCSData
{
	public int      Stage;
	public int      MonsterKillNum;
	public long     Exp;
	public int      Buff;
	public int      ExpPotion;
	public int      ExpTeam;
	public int      StageTime;
	public long     ExpLost;
    public int      Stage1Str;
    public int      Stage2TopStr;
    public int      Stage2ButtomStr;

	public ExpCSData()
	{
		CleanUp();
	}

	private void CleanUp()
	{
        Stage = 0;
        MonsterKillNum = 0;
        Exp = 0;
        Buff = 0;
        ExpPotion = 0;
        ExpTeam = 0;
        StageTime = 0;
        ExpLost = 0;
        Stage1Str = -1;
        Stage2TopStr = -1;
        Stage2ButtomStr = -1;
	}
}
