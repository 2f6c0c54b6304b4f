/*
 * Row type for occupation defaults: model and weapon ids, the float HghtAdjstNmbrd, a role base
 * id, an integer skill list and a StarSoul skill id. ReadColumns reads them in that order, and
 * only HghtAdjstNmbrd is parsed as a float.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_OccupationBase : TableRow<Tab_OccupationBase>
    {
        public int DefaultModel { get; private set; }
        public int DefaultWeapon { get; private set; }
        public float HghtAdjstNmbrd { get; private set; }
        public int RoleBaseId { get; private set; }
        public List<int> SkillList { get; private set; }
        public int StarSoulSkillId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DefaultModel = line.ReadInt();
            DefaultWeapon = line.ReadInt();
            HghtAdjstNmbrd = line.ReadFloat();
            RoleBaseId = line.ReadInt();
            SkillList = line.ReadList(line.ReadInt);
            StarSoulSkillId = line.ReadInt();
        }
    }
}
