using Lidgren.Network;
using Shark;
using UnityEngine;

	/// <summary>
	/// Reports a shop purchase result on two events: one carries the success flag, result code,
	/// shop item id and limit count, and the other carries the success flag alone.
	/// </summary>
	public class GC_ShopBuy_RetHandler
	{
        public static void Execute( object msg, NetConnection conn )
        {
			GC_DispatchEventList.GC_ShopBuy_Ret re = msg as GC_DispatchEventList.GC_ShopBuy_Ret;
            if( null == re )
                return;

			CEventManager.Instance.FireEvent<bool, int, int, int>( EEventType.SH_BUY_SUCCESS_BACK, re.Succ, re.shopBuyResult, re.shopItemid, re.shopItemLimitNum );   //商店购买返回协议
            CEventManager.Instance.FireEvent<bool>(EEventType.SH_BUY_SUCCESS_GAMEPLAY, re.Succ);   //商店购买返回协议

        }
	}
