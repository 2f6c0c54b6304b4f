/*
 * Two protobuf login replies. GC_LOGIN_RET, with Message number 16, carries two int result codes,
 * a session string, and optional queue position and wait seconds. GC_LOGIN_QUEUE_STATUS, with
 * Message number 17, carries a status, an index and optional wait seconds. No code here interprets
 * the codes; the types only hold what is encoded.
 */
using ProtoBuf;

namespace Shark
{
    [Message(16)]
    [ProtoContract()]
    public class GC_LOGIN_RET
    {
        [ProtoMember(1, IsRequired = true)]
        public int result = default(int);
        public bool resultSpecified
        {
            // An int is never null, so this and every other int getter in both types is always
            // true.
            get { return this.result != null; }
        }

        [ProtoMember(2, IsRequired = true)]
        public int validateresult = default(int);
        public bool validateresultSpecified
        {
            get { return this.validateresult != null; }
        }

        [ProtoMember(3, IsRequired = true)]
        public string session = default(string);
        public bool sessionSpecified
        {
            get { return this.session != default(string); }
        }

        /// <summary>
        /// QueuePos and WaitSec are optional tags 4 and 5; a payload that lacks them leaves both at
        /// 0.
        /// </summary>
        [ProtoMember(4, IsRequired = false)]
        public int QueuePos = default(int);
        public bool QueuePosSpecified
        {
            get { return this.QueuePos != null; }
        }
        
        [ProtoMember(5, IsRequired = false)]
        public int WaitSec = default(int);
        public bool WaitSecSpecified
        {
            get { return this.WaitSec != null; }
        }
    }

    /// <summary>
    /// A separate contract: its WaitSec uses tag 3, so a field with the same name has a different
    /// tag in each type, and the two types cannot be decoded as one another.
    /// </summary>
    [Message(17)]
    [ProtoContract()]
    public class GC_LOGIN_QUEUE_STATUS
    {
        [ProtoMember(1, IsRequired = true)]
        public int status = default(int);
        public bool statusSpecified
        {
            get { return this.status != null; }
        }

        [ProtoMember(2, IsRequired = true)]
        public int index = default(int);
        public bool indexSpecified
        {
            get { return this.index != null; }
        }

        [ProtoMember(3, IsRequired = false)]
        public int WaitSec = default(int);
        public bool WaitSecSpecified
        {
            get { return this.WaitSec != null; }
        }
    }
}
