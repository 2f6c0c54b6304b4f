/*
 * Holds one compound row: experience, icon, name, quality, a string ID and a type, plus two
 * integer lists, all read from one line.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_PeiShiCompoundBase : TableRow<Tab_PeiShiCompoundBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int AvatarExp { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public int Quality { get; private set; }
        public List<int> RequireIDList { get; private set; }
        public List<int> RequireNumList { get; private set; }
        public int StrID { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AvatarExp = line.ReadInt();
            Icon = line.ReadString();
            Name = line.ReadString();
            Quality = line.ReadInt();
            // RequireIDList and RequireNumList are read as separate lists, so any pairing by index
            // is left to the code that uses them.
            RequireIDList = line.ReadList(line.ReadInt);
            RequireNumList = line.ReadList(line.ReadInt);
            StrID = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
