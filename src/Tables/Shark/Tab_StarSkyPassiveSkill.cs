/*
 * One passive skill row: an integer description list and a float one, a front skill id, an item
 * cost, a max level, a passive skill id and an unlock level, read in column order; Id comes from
 * GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarSkyPassiveSkill : TableRow<Tab_StarSkyPassiveSkill>
    {
        public int Id
        {
            get { return GetId(); }
        }

        /// <summary>
        /// DescInitList holds integers while DescParamList holds floats, and each list uses its own
        /// element reader.
        /// </summary>
        public List<int> DescInitList { get; private set; }
        public List<float> DescParamList { get; private set; }
        public int FrontSkill { get; private set; }
        public int ItemCount { get; private set; }
        public int ItemId { get; private set; }
        public int MaxLevel { get; private set; }
        public int PassiveSkillId { get; private set; }
        public int UnLockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DescInitList = line.ReadList(line.ReadInt);
            DescParamList = line.ReadList(line.ReadFloat);
            FrontSkill = line.ReadInt();
            ItemCount = line.ReadInt();
            ItemId = line.ReadInt();
            MaxLevel = line.ReadInt();
            PassiveSkillId = line.ReadInt();
            UnLockLevel = line.ReadInt();
        }
    }
}
