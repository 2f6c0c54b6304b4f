/*
 * Row type with a FakeobjID, Icon and Name strings, and three int lists: ItemIDList,
 * PassiveSkillIdList and UnlockLevelList. ID comes from GetId().
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GodWeaponBase : TableRow<Tab_GodWeaponBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int FakeobjID { get; private set; }
        public string Icon { get; private set; }
        public List<int> ItemIDList { get; private set; }
        public string Name { get; private set; }
        public List<int> PassiveSkillIdList { get; private set; }
        public List<int> UnlockLevelList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            FakeobjID = line.ReadInt();
            Icon = line.ReadString();
            ItemIDList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
            // PassiveSkillIdList and UnlockLevelList are separate columns read independently. Any
            // pairing of them by index depends on the source data, not on this reader.
            PassiveSkillIdList = line.ReadList(line.ReadInt);
            UnlockLevelList = line.ReadList(line.ReadInt);
        }
    }
}
