/*
 * Protobuf-net message carrying one required object id, ObjId, whose Specified check always
 * returns true.
 */
using ProtoBuf;
namespace Shark
{
	[Message(78)]
	[ProtoContract()]
	public class GC_LadderSelectTarget
	{

		#region Common Fields

		[ProtoMember(1, IsRequired = true)]
		public int ObjId = default(int);

		#endregion

		#region Check Value

		public bool ObjIdSpecified
		{
			get { return true; }
		}

		#endregion
	}
}
