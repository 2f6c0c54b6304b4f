/*
 * A protobuf contract with Message number 8 that carries a character-creation request: an int
 * CreateId, the chosen name, and platform, channel, device and MAC strings. Every field is marked
 * IsRequired, so protobuf-net writes each one even when it holds its default. Each field has a
 * Specified getter, but the test differs by kind: for strings it checks for null, and for the int
 * it cannot fail.
 */
using ProtoBuf;

namespace Shark
{
    [Message(8)]
    [ProtoContract()]
    public class CG_CreateChar
    {
        [ProtoMember(1, IsRequired = true)]
        public int CreateId = default(int);
        /// <summary>
        /// An int is never null, so this getter is true even when CreateId is 0.
        /// </summary>
        public bool CreateIdSpecified
        {
            get { return this.CreateId != null; }
        }

        [ProtoMember(2, IsRequired = true)]
        public string CharName = default(string);
        /// <summary>
        /// A string counts as specified whenever it is not null, so an empty name still reports
        /// true.
        /// </summary>
        public bool CharNameSpecified
        {
            get { return this.CharName != default(string); }
        }

        [ProtoMember(3, IsRequired = true)]
        public string platformId = default(string);
        /// <summary>
        /// The field tags, not the names, identify values on the wire, so platformId must stay tag
        /// 3 even though Msg_CS_Ask_Login sends a field of the same name as tag 9.
        /// </summary>
        public bool platformIdSpecified
        {
            get { return this.platformId != default(string); }
        }

        [ProtoMember(4, IsRequired = true)]
        public string platformName = default(string);
        public bool platformNameSpecified
        {
            get { return this.platformName != default(string); }
        }

        [ProtoMember(5, IsRequired = true)]
        public string channelId = default(string);
        public bool channelIdSpecified
        {
            get { return this.channelId != default(string); }
        }

        [ProtoMember(6, IsRequired = true)]
        public string channelName = default(string);
        public bool channelNameSpecified
        {
            get { return this.channelName != default(string); }
        }

        [ProtoMember(7, IsRequired = true)]
        public string deviceId = default(string);
        public bool deviceIdSpecified
        {
            get { return this.deviceId != default(string); }
        }

        [ProtoMember(8, IsRequired = true)]
        public string deviceName = default(string);
        public bool deviceNameSpecified
        {
            get { return this.deviceName != default(string); }
        }

        [ProtoMember(9, IsRequired = true)]
        public string MacAddress = default(string);
        public bool MacAddressSpecified
        {
            get { return this.MacAddress != default(string); }
        }
    }
}
