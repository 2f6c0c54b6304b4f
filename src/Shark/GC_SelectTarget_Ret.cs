/*
 * Protobuf-net reply describing a selected object: its required id, health percentage and current
 * health, plus optional impact list, award state, guid, enemy flag, maximum health and a further
 * id. Only Guid uses a nullable backing field, so it is the one member whose presence can be
 * checked.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Shark
{
	[Message(77)]
	[ProtoContract()]
	public class GC_SelectTarget_Ret
	{

		#region Common Fields

		[ProtoMember(1, IsRequired = true)]
		public int ObjId = default(int);

		[ProtoMember(2, IsRequired = true)]
		public int HpPercent = default(int);

		/// <summary>
		/// The element type is nested in GC_DispatchEventList.GC_SearchFriend_Ret. The list starts
		/// empty and never null, and it has no Specified check.
		/// </summary>
		[ProtoMember(3, IsRequired = false)]
		public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData> ImpactInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData>();

		[ProtoMember(4, IsRequired = false)]
		public int AwardState = default(int);

		/// <summary>
		/// If no Guid was set, the getter returns 0 and GuidSpecified is false. Assigning any
		/// value, including 0, makes the check true.
		/// </summary>
		[ProtoMember(5, IsRequired = false)]
		public long Guid { get { return _Guid ?? 0; } set { _Guid = value; } }
		private long? _Guid;

		[ProtoMember(6, IsRequired = false)]
		public bool IsEnemyUser = default(bool);

		/// <summary>
		/// Both the whole-number percentage at tag 2 and the absolute 64-bit health value are
		/// required, so every reply carries both.
		/// </summary>
		[ProtoMember(7, IsRequired = true)]
		public long CurHp = default(long);

		[ProtoMember(8, IsRequired = false)]
		public long HpMax = default(long);

		[ProtoMember(9, IsRequired = false)]
		public int HeadPeiShiId = default(int);

		#endregion

		#region Check Value

		public bool ObjIdSpecified
		{
			get { return true; }
		}

		public bool HpPercentSpecified
		{
			get { return true; }
		}

		public bool AwardStateSpecified
		{
			get { return true; }
		}

		public bool GuidSpecified
		{
			get { return _Guid != null; }
		}

		public bool IsEnemyUserSpecified
		{
			get { return true; }
		}

		public bool CurHpSpecified
		{
			get { return true; }
		}

		public bool HpMaxSpecified
		{
			get { return true; }
		}

		public bool HeadPeiShiIdSpecified 
		{
			get { return true; }
		}
		#endregion
	}
}
