/*
 * One level-up row: attribute id and value lists, an effect index, a list of active flags stored
 * as integers, an item cost and passive skill ids, all read in column order; Id comes from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShengLingLevelUp : TableRow<Tab_ShengLingLevelUp>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int EffectIndex { get; private set; }
        /// <summary>
        /// IsActiveList holds ints, not bools, because each element is read with ReadInt.
        /// </summary>
        public List<int> IsActiveList { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }
        public List<int> PassiveSkillList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            EffectIndex = line.ReadInt();
            IsActiveList = line.ReadList(line.ReadInt);
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
            PassiveSkillList = line.ReadList(line.ReadInt);
        }
    }
}
