/*
 * Reads three integer columns, BaseValue, SkillLevelValue and TheurgyLevelValue, in that order;
 * the class only stores them and does no arithmetic.
 */
namespace Shark
{
    public class Tab_SkillCalculate : TableRow<Tab_SkillCalculate>
    {
        public int BaseValue { get; private set; }
        public int SkillLevelValue { get; private set; }
        public int TheurgyLevelValue { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BaseValue = line.ReadInt();
            SkillLevelValue = line.ReadInt();
            TheurgyLevelValue = line.ReadInt();
        }
    }
}
