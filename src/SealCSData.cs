/*
 * Holds per-stage counters: stage, kills, gained and lost exp, buff, remaining potions and time.
 * The constructor calls the private CleanUp, which zeroes every field.
 */
using Shark;

public class SealCSData
{
    public int Stage;//关卡
    public int MonsterKillNum;//杀怪数量
    public int BossKillNum;//杀升级boss数量
    public long Exp;//得到的经验
    public int Buff;//得到的buff
    public int ExpPotion;//剩余大还丹数量
    public int StageTime;//剩余时间
    public long ExpLost;
    public SealCSData()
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
        BossKillNum = 0;
        StageTime = 0;
        ExpLost = 0;
    }
}
