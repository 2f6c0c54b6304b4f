/*
 * Holds one skin row: experience, equip type, model ID, occupation limit and a list of part color
 * IDs, with ID taken from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_PlayerSkinBase : TableRow<Tab_PlayerSkinBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int AvatarExp { get; private set; }
        public int EquipType { get; private set; }
        public int ModelID { get; private set; }
        public int OccupationLimit { get; private set; }
        public List<int> PartColorIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AvatarExp = line.ReadInt();
            EquipType = line.ReadInt();
            ModelID = line.ReadInt();
            OccupationLimit = line.ReadInt();
            // The list is the last column, so it is read after every scalar.
            PartColorIDList = line.ReadList(line.ReadInt);
        }
    }
}
