/*
 * A protobuf contract with Message number 9 that returns an int result code and, as a nested
 * message, a CharListUnit for the created character.
 */
using ProtoBuf;


namespace Shark
{
    [Message(9)]
    [ProtoContract()]
    public class GC_RetCreateChar
    {
        [ProtoMember(1, IsRequired = true)]
        public int CreateResult = default(int);
        public bool CreateResultSpecified
        {
            get { return this.CreateResult != null; }
        }

        [ProtoMember(2, IsRequired = true)]
        public CharListUnit CharData = default(CharListUnit);
        /// <summary>
        /// Unlike the int getter above, this test can fail: it is false until CharData is assigned
        /// a non-null object.
        /// </summary>
        public bool CharDataSpecified
        {
            get { return this.CharData != default(CharListUnit); }
        }
    }
}
