using System.Linq;
using Xunit;

/// <summary>
/// Job 34, the divine beasts: its run makes the most objects of all, so it names a collection of its
/// own and runs beside the others.
/// </summary>
[Collection(nameof(DivineBeastJobTests))]
public class DivineBeastJobTests
{
    // Job 34 as a player runs it: the menu's ShenShou button opens the divine beasts with both
    // beasts' power and none of two selected; the Beast Pearl is equipped from its bag tip and the
    // Qilin, wearing five, is selected ("1/2"); the White Tiger, wearing none, sends no select; the
    // strengthen tab (its bag no longer holding hundreds of blank cells) feeds the Beast Essence to
    // the Beast Horn and shows it at +1.
    [Fact]
    public void DivineBeastsEquipSelectAndStrengthen()
    {
        JobRun run = JobRun.Start("34-divine-beasts");

        Assert.Contains("Id=1 Guid=705", run.Received("CG_EquipShenShouItem_Ask").Single());
        Assert.Contains("Id=1 IsUnSelect=false", run.Received("CG_SelectShenShou_Ask").Single());
        Assert.Contains("Guid=701 List=[711]", run.Received("CG_StrengthenShenShouItem_Ask").Single());
        string[] s = run.Screens;
        string unit = "ShenShouUI/m_lstGameObj_0/";
        Assert.Contains(unit + "m_lstGameObj_1/1/InActive/CombatPower  text=\"140\"", s[0]);
        Assert.Contains(unit + "m_lstGameObj_1/2/InActive/CombatPower  text=\"80\"", s[0]);
        Assert.Contains(unit + "m_lstGameObj_9  text=\"0/2\"", s[0]);
        Assert.Contains(unit + "m_lstGameObj_1/1/Active/CombatPower  text=\"150\"", s[2]);
        Assert.Contains(unit + "m_lstGameObj_9  text=\"1/2\"", s[2]);
        Assert.Contains("ShenShouUI/m_lstGameObj_1/m_lstGameObj_1/701/Name  text=\"Beast Horn+1\"", s[5]);
        Assert.DoesNotContain("AddComponent asking for invalid type", run.HostLog);
        Assert.Empty(run.Exceptions);
    }
}
