/*
 * A protobuf contract with Message number 10 for a boss tip. It has two required ints, the
 * string-table id and BossRoleBaseId, and four optional ints: the boss id, a channel type and two
 * amounts. A payload that omits an optional field leaves it at 0.
 */
using ProtoBuf;

namespace Shark
{
    [Message(10)]
    [ProtoContract()]
    public class GC_BossTip
    {
        /// BossId
        [ProtoMember(1, IsRequired = false)]
        public int nIdBoss = default(int);
        /// <summary>
        /// nIdBoss (tag 1, optional) and BossRoleBaseId (tag 6, required) are both boss
        /// identifiers, but they are distinct fields and must not be swapped.
        /// </summary>
        public bool nIdBossSpecified
        {
            get { return this.nIdBoss != null; }
        }

        /// 字符串ID
        [ProtoMember(2, IsRequired = true)]
        public int nIdString = default(int);
        public bool nIdStringSpecified
        {
            get { return this.nIdString != null; }
        }

        /// 频道类型
        [ProtoMember(3, IsRequired = false)]
        public int ChannalType = default(int);
        public bool ChannalTypeSpecified
        {
            get { return this.ChannalType != null; }
        }

        ///资本
        [ProtoMember(4, IsRequired = false)]
        public int Capital = default(int);
        /// <summary>
        /// The optional amounts still report specified for 0, because the null test never matches
        /// an int.
        /// </summary>
        public bool CapitalSpecified
        {
            get { return this.Capital != null; }
        }

        ///红利
        [ProtoMember(5, IsRequired = false)]
        public int Dividend = default(int);
        public bool DividendSpecified
        {
            get { return this.Dividend != null; }
        }

        /// BossId
        [ProtoMember(6, IsRequired = true)]
        public int BossRoleBaseId = default(int);
        public bool BossRoleBaseIdSpecified
        {
            get { return this.BossRoleBaseId != null; }
        }
    }
}
