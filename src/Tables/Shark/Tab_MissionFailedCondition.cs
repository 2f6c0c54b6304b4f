/*
 * Row type that pairs a float parameter list, read with ReadFloat as the element reader, with an
 * integer Type read afterwards.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MissionFailedCondition : TableRow<Tab_MissionFailedCondition>
    {
        public List<float> ParamList { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ParamList = line.ReadList(line.ReadFloat);
            Type = line.ReadInt();
        }
    }
}
