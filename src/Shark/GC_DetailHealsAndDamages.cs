/*
 * Protobuf-net message reporting one health change on a receiver, with its sender, critical and
 * damage-type flags and a count/interval pair. Every Specified check returns true, so none of them
 * distinguishes an absent field from a default one.
 */
using ProtoBuf;
namespace Shark
{
	[Message(74)]
	[ProtoContract()]
	public class GC_DetailHealsAndDamages
	{

		#region Common Fields

		/// <summary>
		/// 被攻击者ID
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public int m_nReceiverId = default(int);

		/// <summary>
		/// 攻击者ID
		/// </summary>
		[ProtoMember(2, IsRequired = false)]
		public int m_nSenderId = default(int);

		/// <summary>
		/// 目标血量变化
		/// </summary>
		[ProtoMember(3, IsRequired = true)]
		public long m_lHpModification = default(long);

		/// <summary>
		/// Tags 4 and 5 are not used by any member here. Fields are matched by tag, so a gap
		/// changes nothing in decoding.
		/// </summary>
		[ProtoMember(6, IsRequired = false)]
		public bool m_bCritical = default(bool);

		/// <summary>
		/// DAMAGE_TYPE 伤害类型
		/// </summary>
		[ProtoMember(7, IsRequired = true)]
		public int m_nDamageType = default(int);

		/// <summary>
		/// Unsigned, so a negative count cannot be carried.
		/// </summary>
		[ProtoMember(8, IsRequired = false)]
		public uint m_nCount = default(uint);

		/// <summary>
		/// Despite its prefix, this is an unsigned whole number, so it can hold neither a
		/// fractional nor a negative interval.
		/// </summary>
		[ProtoMember(9, IsRequired = false)]
		public uint m_fInterval = default(uint);

		[ProtoMember(10, IsRequired = true)]
		public bool m_IsHuiXin = default(bool);

		#endregion

		#region Check Value

		public bool m_nReceiverIdSpecified
		{
			get { return true; }
		}

		public bool m_nSenderIdSpecified
		{
			get { return true; }
		}

		public bool m_lHpModificationSpecified
		{
			get { return true; }
		}

		public bool m_bCriticalSpecified
		{
			get { return true; }
		}

		public bool m_nDamageTypeSpecified
		{
			get { return true; }
		}

		public bool m_nCountSpecified
		{
			get { return true; }
		}

		public bool m_fIntervalSpecified
		{
			get { return true; }
		}

		public bool m_IsHuiXinSpecified
		{
			get { return true; }
		}

		#endregion
	}
}
