/*
 * Holds one mount row: avatar, description and unlock settings, model and fake object IDs, two
 * flags, three strings and a list of battle skill IDs. ReadColumns fills these from one line in
 * alphabetical property order. Id comes from GetId rather than from a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_PetMount : TableRow<Tab_PetMount>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int AvatarDesc { get; private set; }
        public int AvatarExp { get; private set; }
        public List<int> BattleSkillList { get; private set; }
        public int DescStrId { get; private set; }
        public int FakeObjID { get; private set; }
        public bool FlyMount { get; private set; }
        public string Icon { get; private set; }
        public bool IsActiveShow { get; private set; }
        public int ModelID { get; private set; }
        public string Name { get; private set; }
        public string NameSprite { get; private set; }
        public int UnLockParam { get; private set; }
        public int UnLockParamSec { get; private set; }
        public int UnLockType { get; private set; }
        public int UnlockDescStrId { get; private set; }
        public int UnlockStep { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AvatarDesc = line.ReadInt();
            AvatarExp = line.ReadInt();
            // BattleSkillList is read with ReadInt for each element, so it stores bare integers,
            // not rows.
            BattleSkillList = line.ReadList(line.ReadInt);
            DescStrId = line.ReadInt();
            FakeObjID = line.ReadInt();
            // FlyMount and IsActiveShow are the only boolean columns and use ReadBool, so each
            // must keep its position between the integer and string reads around it.
            FlyMount = line.ReadBool();
            Icon = line.ReadString();
            IsActiveShow = line.ReadBool();
            ModelID = line.ReadInt();
            Name = line.ReadString();
            NameSprite = line.ReadString();
            // UnLockParam, UnLockParamSec and UnLockType are three separate integer columns read
            // in that order, ahead of UnlockDescStrId and UnlockStep.
            UnLockParam = line.ReadInt();
            UnLockParamSec = line.ReadInt();
            UnLockType = line.ReadInt();
            UnlockDescStrId = line.ReadInt();
            UnlockStep = line.ReadInt();
        }
    }
}
