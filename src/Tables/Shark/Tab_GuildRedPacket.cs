/*
 * Reads a single column, an integer list, into AccomplishList for each row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuildRedPacket : TableRow<Tab_GuildRedPacket>
    {
        public List<int> AccomplishList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AccomplishList = line.ReadList(line.ReadInt);
        }
    }
}
