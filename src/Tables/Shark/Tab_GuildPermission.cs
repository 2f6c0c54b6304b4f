/*
 * Reads a float, a string and a list of booleans per row, in column order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuildPermission : TableRow<Tab_GuildPermission>
    {
        public float DividendRate { get; private set; }
        public string Name { get; private set; }
        public List<bool> PermissionList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DividendRate = line.ReadFloat();
            Name = line.ReadString();
            // Each list element is parsed by ReadBool.
            PermissionList = line.ReadList(line.ReadBool);
        }
    }
}
