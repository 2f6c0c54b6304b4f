/*
 * One level-up row with attribute ids, float attribute values, a money cost and a money type, read
 * in that order; Id comes from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarSkyLevelUp : TableRow<Tab_StarSkyLevelUp>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> AttrIdList { get; private set; }
        /// <summary>
        /// The values are floats here, read with ReadFloat for each element.
        /// </summary>
        public List<float> AttrValueList { get; private set; }
        public int MoneyCost { get; private set; }
        public int MoneyType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadFloat);
            MoneyCost = line.ReadInt();
            MoneyType = line.ReadInt();
        }
    }
}
