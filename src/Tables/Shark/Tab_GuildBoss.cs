/*
 * Reads one row of two integers and two integer lists in column order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuildBoss : TableRow<Tab_GuildBoss>
    {
        public int FirstExpend { get; private set; }
        public int OpenExpend { get; private set; }
        public List<int> RoleBaseIDList { get; private set; }
        public List<int> ShowItemIDList { get; private set; }

        /// <summary>
        /// Both lists parse each element with ReadInt; their lengths are not tied to each other or
        /// checked.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            FirstExpend = line.ReadInt();
            OpenExpend = line.ReadInt();
            RoleBaseIDList = line.ReadList(line.ReadInt);
            ShowItemIDList = line.ReadList(line.ReadInt);
        }
    }
}
