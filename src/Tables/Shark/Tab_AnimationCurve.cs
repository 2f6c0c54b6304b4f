/*
 * Reads three float lists and one integer list per row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_AnimationCurve : TableRow<Tab_AnimationCurve>
    {
        public List<float> SpeedXList { get; private set; }
        public List<float> SpeedYList { get; private set; }
        public List<float> SpeedZList { get; private set; }
        public List<int> TimeList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Passing line.ReadFloat as the element reader makes each list hold floats, while
            // TimeList below uses ReadInt instead; the lengths of the four lists are read
            // independently.
            SpeedXList = line.ReadList(line.ReadFloat);
            SpeedYList = line.ReadList(line.ReadFloat);
            SpeedZList = line.ReadList(line.ReadFloat);
            TimeList = line.ReadList(line.ReadInt);
        }
    }
}
