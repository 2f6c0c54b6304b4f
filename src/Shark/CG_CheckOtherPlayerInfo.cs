/*
 * A protobuf request with Message number 15 that carries a required long Guid and an optional bool
 * GuildRequest.
 */
using System;
using ProtoBuf;

namespace Shark
{
    [Message(15)]
    [ProtoContract()]
    public class CG_CheckOtherPlayerInfo
    {
        [ProtoMember(1, IsRequired = true)]
        public long Guid = default(long);
        /// <summary>
        /// A long can never be null, so this returns true for every Guid, 0 included;
        /// GuildRequestSpecified below behaves the same for both bool values.
        /// </summary>
        public bool GuidSpecified
        {
            get { return this.Guid != null; }
        }

        [ProtoMember(2, IsRequired = false)]
        public bool GuildRequest = default(bool);
        public bool GuildRequestSpecified
        {
            get { return this.GuildRequest != null; }
        }
    }
}
