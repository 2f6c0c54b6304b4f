/*
 * Protobuf-net message updating the attributes of an already known object. Only ObjId is required;
 * the percentages, ownership ids, award state, enemy flag and health values are optional. Each
 * message can carry at most one added impact and one removed impact id. AddImpactSpecified is the
 * only check that depends on content: it reports false while AddImpact is null. The other checks
 * always return true.
 */
using ProtoBuf;
namespace Shark
{
	[Message(75)]
	[ProtoContract()]
	public class GC_SyncSelectTargetAttr
	{

		#region Common Fields

		[ProtoMember(1, IsRequired = true)]
		public int ObjId = default(int);

		[ProtoMember(2, IsRequired = false)]
		public int HpPercent = default(int);

		[ProtoMember(3, IsRequired = false)]
		public int MpPercent = default(int);

		[ProtoMember(4, IsRequired = false)]
		public int BelongTeamID = default(int);

		[ProtoMember(5, IsRequired = false)]
		public int BelongObjID = default(int);

		[ProtoMember(6, IsRequired = false)]
		public int AwardState = default(int);

		/// <summary>
		/// Starts as null, and stays null when no impact is being added. In that case
		/// AddImpactSpecified reports false.
		/// </summary>
		[ProtoMember(7, IsRequired = false)]
		public GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData AddImpact = null;

		/// <summary>
		/// A single int, so each message can name only one impact to remove.
		/// </summary>
		[ProtoMember(8, IsRequired = false)]
		public int DeleteImpactId = default(int);

		[ProtoMember(9, IsRequired = false)]
		public bool IsEnemyUser = default(bool);

		[ProtoMember(10, IsRequired = false)]
		public long CurHp = default(long);

		[ProtoMember(11, IsRequired = false)]
		public long HpMax = default(long);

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

		public bool MpPercentSpecified
		{
			get { return true; }
		}

		public bool BelongTeamIDSpecified
		{
			get { return true; }
		}

		public bool BelongObjIDSpecified
		{
			get { return true; }
		}

		public bool AwardStateSpecified
		{
			get { return true; }
		}

		/// <summary>
		/// Tests for null because AddImpact is a reference type; null means nothing to add.
		/// </summary>
		public bool AddImpactSpecified
		{
			get { return this.AddImpact != null; }
		}

		public bool DeleteImpactIdSpecified
		{
			get { return true; }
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
		#endregion
	}
}
