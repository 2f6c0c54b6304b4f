/*
 * A protobuf contract with Message number 5 that sends a suggestion text together with the
 * platform, channel and device strings, all seven fields required. The same identifying strings
 * appear in CG_CreateChar and Msg_CS_Ask_Login, though under different tag numbers in each type.
 */
using ProtoBuf;

namespace Shark
{
    [Message(5)]
    [ProtoContract()]
    public class CG_Suggest
    {
        //=基础参数=
        //平台ID
        [ProtoMember(1, IsRequired = true)]
        public string PlatformId = default(string);
        /// <summary>
        /// Every getter in this type uses this null test, so an empty string is still reported as
        /// present.
        /// </summary>
        public bool PlatformIdSpecified
        {
            get { return this.PlatformId != default(string); }
        }

        //平台名称
        [ProtoMember(2, IsRequired = true)]
        public string PlatformName = default(string);
        public bool PlatformNameSpecified
        {
            get { return this.PlatformName != default(string); }
        }

        //渠道ID
        [ProtoMember(3, IsRequired = true)]
        public string ChannelId = default(string);
        public bool ChannelIdSpecified
        {
            get { return this.ChannelId != default(string); }
        }

        //渠道名称
        [ProtoMember(4, IsRequired = true)]
        public string ChannelName = default(string);
        public bool ChannelNameSpecified
        {
            get { return this.ChannelName != default(string); }
        }

        //设备ID
        [ProtoMember(5, IsRequired = true)]
        public string DeviceId = default(string);
        public bool DeviceIdSpecified
        {
            get { return this.DeviceId != default(string); }
        }

        //设备名称
        [ProtoMember(6, IsRequired = true)]
        public string DeviceName = default(string);
        public bool DeviceNameSpecified
        {
            get { return this.DeviceName != default(string); }
        }

        /// 建议内容
        [ProtoMember(7, IsRequired = true)]
        public string Suggestion = default(string);
        /// <summary>
        /// Tag 7 follows the six identifying strings; renumbering any tag changes the wire format
        /// for whatever decodes it.
        /// </summary>
        public bool SuggestionSpecified
        {
            get { return this.Suggestion != default(string); }
        }
    }
}
