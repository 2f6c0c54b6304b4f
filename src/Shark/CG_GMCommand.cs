/*
 * A protobuf contract with Message number 14 carrying a required int CommandId plus three optional
 * numeric parameters, two ints and a long; a payload that omits a parameter leaves it at 0.
 */
using ProtoBuf;
namespace Shark
{
    [Message(14)]
    [ProtoContract()]
    public class CG_GMCommand
    {
        [ProtoMember(1, IsRequired = true)]
        public int CommandId = default(int);
        public bool CommandIdSpecified
        {
            get { return this.CommandId != null; }
        }

        [ProtoMember(2, IsRequired = false)]
        public int Param1 = default(int);
        /// <summary>
        /// Param1 is optional on the wire, yet this getter returns true for every int, because an
        /// int is never null.
        /// </summary>
        public bool Param1Specified
        {
            get { return this.Param1 != null; }
        }

        [ProtoMember(3, IsRequired = false)]
        public int Param2 = default(int);
        public bool Param2Specified
        {
            get { return this.Param2 != null; }
        }

        [ProtoMember(4, IsRequired = false)]
        public long Param3 = default(long);
        public bool Param3Specified
        {
            get { return this.Param3 != null; }
        }
    }
}
