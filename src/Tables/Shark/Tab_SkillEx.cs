/*
 * The widest row type here, with twenty-five columns covering skill ids, texture and icon names,
 * descriptions, flags, a radius and several integer lists. ReadColumns reads them in the same
 * order as the properties are declared, so moving one read shifts which column feeds every later
 * property. Values can be set only inside this class.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_SkillEx : TableRow<Tab_SkillEx>
    {
        public int AttackFlyRate { get; private set; }
        public int BaseId { get; private set; }
        public string BigSkillTex { get; private set; }
        public int CDTimeId { get; private set; }
        public bool CanUseInNotIdle { get; private set; }
        /// <summary>
        /// DelNum_List and DelType_List are read as two independent lists, so matching them by
        /// index requires the data to give them the same length.
        /// </summary>
        public List<int> DelNum_List { get; private set; }
        public List<int> DelType_List { get; private set; }
        public int Forced { get; private set; }
        public int HitEffect { get; private set; }
        public string Icon { get; private set; }
        public List<int> Impact_List { get; private set; }
        public bool IsShenTong { get; private set; }
        public bool IsXingHunSkill { get; private set; }
        public string Name { get; private set; }
        public int Priority { get; private set; }
        /// <summary>
        /// Radius is the only float column in this row.
        /// </summary>
        public float Radius { get; private set; }
        public int SatrtMotionId { get; private set; }
        public string SkillDesc { get; private set; }
        /// <summary>
        /// SkillExID is an ordinary column here; this class has no GetId-based ID property.
        /// </summary>
        public int SkillExID { get; private set; }
        public int SkillReplaceID { get; private set; }
        public int SkillTipId { get; private set; }
        public string SkillType { get; private set; }
        public string TheurgyDesc { get; private set; }
        /// <summary>
        /// TheurgyReplaceIDList is the last list, and TheurgyUpID after it is the final column
        /// read.
        /// </summary>
        public List<int> TheurgyReplaceIDList { get; private set; }
        public int TheurgyUpID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttackFlyRate = line.ReadInt();
            BaseId = line.ReadInt();
            BigSkillTex = line.ReadString();
            CDTimeId = line.ReadInt();
            // CanUseInNotIdle, IsShenTong and IsXingHunSkill use ReadBool; every other scalar is
            // read as an integer, a float or a string.
            CanUseInNotIdle = line.ReadBool();
            DelNum_List = line.ReadList(line.ReadInt);
            DelType_List = line.ReadList(line.ReadInt);
            Forced = line.ReadInt();
            HitEffect = line.ReadInt();
            Icon = line.ReadString();
            Impact_List = line.ReadList(line.ReadInt);
            IsShenTong = line.ReadBool();
            IsXingHunSkill = line.ReadBool();
            Name = line.ReadString();
            Priority = line.ReadInt();
            Radius = line.ReadFloat();
            SatrtMotionId = line.ReadInt();
            SkillDesc = line.ReadString();
            SkillExID = line.ReadInt();
            SkillReplaceID = line.ReadInt();
            SkillTipId = line.ReadInt();
            SkillType = line.ReadString();
            TheurgyDesc = line.ReadString();
            TheurgyReplaceIDList = line.ReadList(line.ReadInt);
            TheurgyUpID = line.ReadInt();
        }
    }
}
