/*
 * Protobuf-net message carrying a single object id, ObjId, which is always written as required.
 */
using ProtoBuf;
namespace Shark
{
	[Message(76)]
	[ProtoContract()]
	public class CG_SelectTarget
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
