/*
 * A protobuf contract with Message number 4 that pairs a required int MonObjId with an optional
 * int EffId, which stays 0 when absent from the payload.
 */
using ProtoBuf;

namespace Shark
{
    /// <summary>
    /// MessageAttribute(4) is the same attribute that other files write as Message(n); C# lets the
    /// Attribute suffix be dropped.
    /// </summary>
    [MessageAttribute(4)]
    [ProtoContract()]
    public class GC_PlayDropEff
    {
        [ProtoMember(1, IsRequired = true)]
        public int MonObjId = default(int);
        public bool MonObjIdSpecified
        {
            get { return this.MonObjId != null; }
        }

        [ProtoMember(2, IsRequired = false)]
        public int EffId = default(int);
        public bool EffIdSpecified
        {
            get { return this.EffId != null; }
        }
    }
}
