/*
 * A protobuf contract with Message number 11 holding one required long, SelectCharGuid.
 */
using ProtoBuf;
namespace Shark
{
    [Message(11)]
    [ProtoContract()]
    public class CG_SelectChar
    {
        [ProtoMember(1, IsRequired = true)]
        public long SelectCharGuid = default(long);
        public bool SelectCharGuidSpecified
        {
            get { return this.SelectCharGuid != null; }
        }
    }
}
