/*
 * Reads nine columns per row, assigned in declaration order: strings, integers and one integer
 * list. ID is supplied by GetId from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CardBase : TableRow<Tab_CardBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string CardIcon { get; private set; }
        public int CardImage { get; private set; }
        public string CardName { get; private set; }
        public int CompoundId { get; private set; }
        public int DecomposeId { get; private set; }
        public int GetWayStrId { get; private set; }
        public int Quality { get; private set; }
        public List<int> StarmapID_List { get; private set; }
        public string Tips { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CardIcon = line.ReadString();
            // CardImage is an integer even though it sits between the string columns CardIcon and
            // CardName, so its read must stay ReadInt.
            CardImage = line.ReadInt();
            CardName = line.ReadString();
            CompoundId = line.ReadInt();
            DecomposeId = line.ReadInt();
            GetWayStrId = line.ReadInt();
            Quality = line.ReadInt();
            // StarmapID_List is the only list column.
            StarmapID_List = line.ReadList(line.ReadInt);
            Tips = line.ReadString();
        }
    }
}
