/*
 * Offers the standard Execute entry point, whose body does nothing with the message.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
public class GC_UpdateEquipHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
    }
}
