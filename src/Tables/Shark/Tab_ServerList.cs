/*
 * A server list row: TableRow.Load reads its id from the first column, then ReadColumns reads the
 * seven columns after it.
 */
namespace Shark
{
    public class Tab_ServerList : TableRow<Tab_ServerList>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public string ServerName { get; private set; }
        public string Ip { get; private set; }
        public int Port { get; private set; }
        public long ServerStartTime { get; private set; }
        public int WorldId { get; private set; }
        public int ServerState { get; private set; }
        public int IsTuiJian { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Each read takes the next column, so this order must match the file's columns; an
            // empty or missing column reads as 0 or an empty string.
            ServerName = line.ReadString();
            Ip = line.ReadString();
            Port = line.ReadInt();
            ServerStartTime = line.ReadLong();
            WorldId = line.ReadInt();
            ServerState = line.ReadInt();
            IsTuiJian = line.ReadInt();
        }
    }
}
