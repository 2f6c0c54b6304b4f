/*
 * A protobuf contract with Message number 6 for a character-list reply: a bool IsNoChar, the
 * CharListUnit entries and an int ServerId.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
    [Message(6)]
    [ProtoContract()]
    public class GC_CharList
    {
        [ProtoMember(1, IsRequired = true)]
        public bool IsNoChar = default(bool);
        public bool IsNoCharSpecified
        {
            get { return this.IsNoChar != null; }
        }

        /// <summary>
        /// Starts as an empty list so decoding can append to it; IsNoChar is a separate field and
        /// is not derived from this list's count.
        /// </summary>
        [ProtoMember(2)]
        public List<CharListUnit> CharLst = new List<CharListUnit>();

        [ProtoMember(3, IsRequired = true)]
        public int ServerId = default(int);
        public bool ServerIdSpecified
        {
            get { return this.ServerId != null; }
        }
    }
}
