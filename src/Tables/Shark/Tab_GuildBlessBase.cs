/*
 * Reads one row with an id and two integer lists.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuildBlessBase : TableRow<Tab_GuildBlessBase>
    {
        public int DictID { get; private set; }
        public List<int> RewardIDList { get; private set; }
        public List<int> RewardNumList { get; private set; }

        /// <summary>
        /// RewardIDList and RewardNumList are read independently, so nothing here ensures they have
        /// the same length for pairing by index.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            DictID = line.ReadInt();
            RewardIDList = line.ReadList(line.ReadInt);
            RewardNumList = line.ReadList(line.ReadInt);
        }
    }
}
