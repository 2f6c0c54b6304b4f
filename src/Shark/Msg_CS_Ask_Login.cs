/*
 * A protobuf contract with Message number 3 for a login request. It carries account, session,
 * channel, signature and game strings, then platform, channel, device and location details,
 * SDK-related fields, hardware identifiers and an access token. Tags 1 to 29 are required and tags
 * 30 to 33 are optional. Each string's Specified getter checks only for null, while the int and
 * bool getters return true for every value.
 */
using System;
using ProtoBuf;

namespace Shark
{
    [Message(3)]
    [ProtoContract()]
    public class Msg_CS_Ask_Login
    {
        /// <summary>
        /// Field tags, not names, identify values on the wire, so each tag must keep its number and
        /// type for the receiver to read it.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public string strAccount = default(string);
        public bool strAccountSpecified
        {
            get { return this.strAccount != default(string); }
        }

        [ProtoMember(2, IsRequired = true)]
        public string sessionId = default(string);
        public bool sessionIdSpecified
        {
            get { return this.sessionId != default(string); }
        }

        /// <summary>
        /// An int can never be null, so this getter is never false. A separate string field,
        /// channelId2, sits at tag 11.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public int channelId = default(int);
        public bool channelIdSpecified
        {
            get { return this.channelId != null; }
        }

        [ProtoMember(4, IsRequired = true)]
        public string channelData = default(string);
        public bool channelDataSpecified
        {
            get { return this.channelData != default(string); }
        }

        /// <summary>
        /// Copied into the message as given; nothing in this type computes or checks it.
        /// </summary>
        [ProtoMember(5, IsRequired = true)]
        public string strSign = default(string);
        public bool strSignSpecified
        {
            get { return this.strSign != default(string); }
        }

        [ProtoMember(6, IsRequired = true)]
        public string strGameId = default(string);
        public bool strGameIdSpecified
        {
            get { return this.strGameId != default(string); }
        }

        [ProtoMember(7, IsRequired = true)]
        public string strGameKey = default(string);
        public bool strGameKeySpecified
        {
            get { return this.strGameKey != default(string); }
        }

        /// <summary>
        /// strPlatform (tag 8) and platformId (tag 9) are separate strings, and filling one does
        /// not fill the other.
        /// </summary>
        [ProtoMember(8, IsRequired = true)]
        public string strPlatform = default(string);
        public bool strPlatformSpecified
        {
            get { return this.strPlatform != default(string); }
        }

        /// <summary>
        /// Tags 9 to 14 hold the same six platform, channel and device strings that CG_CreateChar
        /// sends at tags 3 to 8, so the same value has different tags in each type.
        /// </summary>
        [ProtoMember(9, IsRequired = true)]
        public string platformId = default(string);
        public bool platformIdSpecified
        {
            get { return this.platformId != default(string); }
        }

        [ProtoMember(10, IsRequired = true)]
        public string platformName = default(string);
        public bool platformNameSpecified
        {
            get { return this.platformName != default(string); }
        }

        /// <summary>
        /// The suffix keeps this string field distinct from the int channelId at tag 3, because C#
        /// forbids two fields with one name.
        /// </summary>
        [ProtoMember(11, IsRequired = true)]
        public string channelId2 = default(string);
        public bool channelId2Specified
        {
            get { return this.channelId2 != default(string); }
        }

        [ProtoMember(12, IsRequired = true)]
        public string channelName = default(string);
        public bool channelNameSpecified
        {
            get { return this.channelName != default(string); }
        }

        [ProtoMember(13, IsRequired = true)]
        public string deviceId = default(string);
        public bool deviceIdSpecified
        {
            get { return this.deviceId != default(string); }
        }

        [ProtoMember(14, IsRequired = true)]
        public string deviceName = default(string);
        public bool deviceNameSpecified
        {
            get { return this.deviceName != default(string); }
        }

        /// <summary>
        /// Tags 15 to 18 hold province and city ids and names as plain strings.
        /// </summary>
        [ProtoMember(15, IsRequired = true)]
        public string provinceId = default(string);
        public bool provinceIdSpecified
        {
            get { return this.provinceId != default(string); }
        }

        [ProtoMember(16, IsRequired = true)]
        public string provinceName = default(string);
        public bool provinceNameSpecified
        {
            get { return this.provinceName != default(string); }
        }

        [ProtoMember(17, IsRequired = true)]
        public string cityId = default(string);
        public bool cityIdSpecified
        {
            get { return this.cityId != default(string); }
        }

        [ProtoMember(18, IsRequired = true)]
        public string cityName = default(string);
        public bool cityNameSpecified
        {
            get { return this.cityName != default(string); }
        }

        [ProtoMember(19, IsRequired = true)]
        public string token = default(string);
        public bool tokenSpecified
        {
            get { return this.token != default(string); }
        }


        /// <summary>
        /// Like every string here, null means unspecified while an empty string counts as
        /// specified.
        /// </summary>
        [ProtoMember(20, IsRequired = true)]
        public string verifyUrl = default(string);
        public bool verifyUrlSpecified
        {
            get { return this.verifyUrl != default(string); }
        }

        /// <summary>
        /// A bool is never null, so this getter is always true and false is written as a value too.
        /// </summary>
        [ProtoMember(21, IsRequired = true)]
        public bool isYSDK = default(bool);
        public bool isYSDKSpecified
        {
            get { return this.isYSDK != null; }
        }

        /// <summary>
        /// pf and pfKey are separate required strings at tags 22 and 23.
        /// </summary>
        [ProtoMember(22, IsRequired = true)]
        public string pf = default(string);
        public bool pfSpecified
        {
            get { return this.pf != default(string); }
        }

        [ProtoMember(23, IsRequired = true)]
        public string pfKey = default(string);
        public bool pfKeySpecified
        {
            get { return this.pfKey != default(string); }
        }

        /// <summary>
        /// Another int getter that cannot return false.
        /// </summary>
        [ProtoMember(24, IsRequired = true)]
        public int ysdkLoginType = default(int);
        public bool ysdkLoginTypeSpecified
        {
            get { return this.ysdkLoginType != null; }
        }

        /// <summary>
        /// MacAddress is tag 25 here but tag 9 in CG_CreateChar; tag numbers apply only within each
        /// type.
        /// </summary>
        [ProtoMember(25, IsRequired = true)]
        public string MacAddress = default(string);
        public bool MacAddressSpecified
        {
            get { return this.MacAddress != default(string); }
        }

        [ProtoMember(26, IsRequired = true)]
        public string IMEI = default(string);
        public bool IMEISpecified
        {
            get { return this.IMEI != default(string); }
        }

        [ProtoMember(27, IsRequired = true)]
        public string DeviceSN = default(string);
        public bool DeviceSNSpecified
        {
            get { return this.DeviceSN != default(string); }
        }

        [ProtoMember(28, IsRequired = true)]
        public string IDFA = default(string);
        public bool IDFASpecified
        {
            get { return this.IDFA != default(string); }
        }

        [ProtoMember(29, IsRequired = true)]
        public string accessToken = default(string);
        /// <summary>
        /// default(String) is the same null as default(string), since string is an alias of
        /// System.String; that alias is why this file imports System.
        /// </summary>
        public bool accessTokenSpecified
        {
            get { return this.accessToken != default(String); }
        }

        // 校验时间，格式：yyyyMMddHHmmss
        [ProtoMember(30, IsRequired = false)]
        public string time = default(String);
        /// <summary>
        /// Tags 30 to 33 are optional; a payload that lacks them leaves these strings null and
        /// their getters false.
        /// </summary>
        public bool timeSpecified
        {
            get { return this.time != default(string); }
        }
        
        // 其他平台用的用户ID
        [ProtoMember(31, IsRequired = false)]
        public string sdkUserId = default(String);
        public bool sdkUserIdSpecified
        {
            get { return this.sdkUserId != default(string); }
        }

        // 其他平台用的渠道号
        [ProtoMember(32, IsRequired = false)]
        public string subPlatformId = default(String);
        public bool subPlatformIdSpecified
        {
            get { return this.subPlatformId != default(string); }
        }

        // 其他平台用的游戏号
        [ProtoMember(33, IsRequired = false)]
        public string subGameId = default(String);
        public bool subGameIdSpecified
        {
            get { return this.subGameId != default(string); }
        }
    }
}
