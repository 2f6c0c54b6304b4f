/*
 * A protobuf contract with Message number 2 holding two longs: the client ping time at tag 1,
 * matching Msg_Ping, and the server pong time at tag 2.
 */
using ProtoBuf;

namespace Shark
{
    [Message(2)]
    [ProtoContract()]
    public class Msg_Pong
    {
        /// 客户端Ping时间
        [ProtoMember(1, IsRequired = true)]
        public long send_ping_time = default(long);
        public bool send_ping_timeSpecified { get { return this.send_ping_time != null; } }

        /// 服务器Pong时间
        [ProtoMember(2, IsRequired = true)]
        public long send_pong_time = default(long);
        /// <summary>
        /// Both getters are always true, because a long is never null.
        /// </summary>
        public bool send_pong_timeSpecified { get { return this.send_pong_time != null; } }
    }
}
