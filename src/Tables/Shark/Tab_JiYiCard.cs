/*
 * Reads a string list and two integers per row, with the id coming from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_JiYiCard : TableRow<Tab_JiYiCard>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<string> IconList { get; private set; }
        public int IconNum { get; private set; }
        public int Round { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Each IconList element is parsed by ReadString; nothing compares the list's length to
            // IconNum.
            IconList = line.ReadList(line.ReadString);
            IconNum = line.ReadInt();
            Round = line.ReadInt();
        }
    }
}
