/*
 * Accepts the message and connection and returns without doing anything.
 */
using Lidgren.Network;
using Shark;

public class GC_EquipExAttrExtend_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
	}
}
