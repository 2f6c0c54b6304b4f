/*
 * Row type with an int list ActicityBaseIDList, a FindType, high and low costs each with a float
 * ratio, a plain float Ratio, an IsVIP flag, MDId and VipMDId ints, a name and an int ParamList,
 * all read in declaration order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_FindRewardBase : TableRow<Tab_FindRewardBase>
    {
        public List<int> ActicityBaseIDList { get; private set; }
        public int FindType { get; private set; }
        public int HighCost { get; private set; }
        public float HighRatio { get; private set; }
        public bool IsVIP { get; private set; }
        public int LowCost { get; private set; }
        public float LowRatio { get; private set; }
        public int MDId { get; private set; }
        public string Name { get; private set; }
        public List<int> ParamList { get; private set; }
        public float Ratio { get; private set; }
        public int VipMDId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActicityBaseIDList = line.ReadList(line.ReadInt);
            FindType = line.ReadInt();
            HighCost = line.ReadInt();
            HighRatio = line.ReadFloat();
            // IsVIP is the only bool column. It sits between HighRatio and LowCost, so the read
            // order interleaves the high and low fields rather than grouping them.
            IsVIP = line.ReadBool();
            LowCost = line.ReadInt();
            LowRatio = line.ReadFloat();
            MDId = line.ReadInt();
            Name = line.ReadString();
            ParamList = line.ReadList(line.ReadInt);
            Ratio = line.ReadFloat();
            VipMDId = line.ReadInt();
        }
    }
}
