/*
 * A protobuf contract with Message number 1 that carries the client's ping send time as a long at
 * tag 1, the same field name and tag that Msg_Pong uses.
 */
using ProtoBuf;

namespace Shark
{
    [Message(1)]
    [ProtoContract]
    public class Msg_Ping
    {
        /// 客户端Ping时间
        [ProtoMember(1, IsRequired = true)]
        public long send_ping_time = default(long);
        public bool send_ping_timeSpecified { get { return this.send_ping_time != null; } }

    }
}
