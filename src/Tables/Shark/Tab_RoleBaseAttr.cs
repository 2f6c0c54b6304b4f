/*
 * Holds one role base row: model, dialog, scene point and level data, two flags, a name and a
 * skill ID list, with Id taken from GetId. ReadColumns fills it from one line in alphabetical
 * property order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RoleBaseAttr : TableRow<Tab_RoleBaseAttr>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int AttackType { get; private set; }
        public bool CanAttackFly { get; private set; }
        public int CharModelID { get; private set; }
        public int DialogID { get; private set; }
        public int HeadIconType { get; private set; }
        public bool IsStatic { get; private set; }
        public int Level { get; private set; }
        public int MaxAP { get; private set; }
        public string Name { get; private set; }
        public int NpcType { get; private set; }
        public int ScenePoint { get; private set; }
        public int Sex { get; private set; }
        public int ShowNameBoard { get; private set; }
        public List<int> SkillIdList { get; private set; }
        public int WorldBossType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttackType = line.ReadInt();
            // CanAttackFly and IsStatic are read with ReadBool. Every other scalar column except
            // Name is an integer.
            CanAttackFly = line.ReadBool();
            CharModelID = line.ReadInt();
            DialogID = line.ReadInt();
            HeadIconType = line.ReadInt();
            IsStatic = line.ReadBool();
            Level = line.ReadInt();
            MaxAP = line.ReadInt();
            Name = line.ReadString();
            NpcType = line.ReadInt();
            ScenePoint = line.ReadInt();
            Sex = line.ReadInt();
            ShowNameBoard = line.ReadInt();
            // SkillIdList is the only list. It is read second to last, just before WorldBossType,
            // and each element uses ReadInt.
            SkillIdList = line.ReadList(line.ReadInt);
            WorldBossType = line.ReadInt();
        }
    }
}
