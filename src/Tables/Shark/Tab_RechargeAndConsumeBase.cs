/*
 * Holds one row with a single integer column, RewardMD.
 */
namespace Shark
{
    public class Tab_RechargeAndConsumeBase : TableRow<Tab_RechargeAndConsumeBase>
    {
        public int RewardMD { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            RewardMD = line.ReadInt();
        }
    }
}
