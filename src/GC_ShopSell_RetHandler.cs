/*
 * Accepts the sell reply and checks its type; no data or event is updated afterwards.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;

	public class GC_ShopSell_RetHandler
	{
        public static void Execute( object msg, NetConnection conn )
        {
			GC_DispatchEventList.GC_ShopSell_Ret re = msg as GC_DispatchEventList.GC_ShopSell_Ret;
            if( null == re )
                return;
        }
	}
