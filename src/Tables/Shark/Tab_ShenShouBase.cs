/*
 * Loads one row that holds attribute, equipment-quality and skill lists plus icon and name
 * strings; ReadColumns fills them in column order, and ID comes from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShenShouBase : TableRow<Tab_ShenShouBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        /// <summary>
        /// AttrIdList and AttrValueList are read as separate lists, so pairing them by index relies
        /// on the data giving both the same length; the values here are floats.
        /// </summary>
        public List<int> AttrIdList { get; private set; }
        public List<float> AttrValueList { get; private set; }
        public List<int> EquipQualityList { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public List<int> SkillList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadFloat);
            EquipQualityList = line.ReadList(line.ReadInt);
            Icon = line.ReadString();
            Name = line.ReadString();
            SkillList = line.ReadList(line.ReadInt);
        }
    }
}
