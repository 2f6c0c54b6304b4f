/*
 * Applies a server shop-goods reply. The refresh schedule and manual-refresh cost settings are
 * stored in the player data pool before any event fires, so anything that reads those pool fields
 * during the events sees the new values. Listeners are then notified in a fixed order.
 */
using System.Collections.Generic;
using Lidgren.Network;
using Shark;
using UnityEngine;

	public class GCRetShopGoodsHandler
	{
        public static void Execute( object msg, NetConnection conn )
        {
			GC_DispatchEventList.GC_RetShopGoods re = msg as GC_DispatchEventList.GC_RetShopGoods;
            if( null == re )
                return;

			GameManager.gameManager.PlayerDataPool.ShopRefreshType = re.RefreshTimeType;
			GameManager.gameManager.PlayerDataPool.ShopRefreshTime = re.RefreshTime;
			GameManager.gameManager.PlayerDataPool.ShopCanRefreshByHand = re.CanRefreshByHand;
			GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType = re.HandRefreshMoneyType;
			GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum = re.HandRefreshMoneyNum;

			//服务器过来的全部装入到列表里面
            CEventManager.Instance.FireEvent<List<GC_DispatchEventList.ShopGoodsInfo>>(EEventType.NETMSG_SHOP_GOODS_SERVER_RETURN, re.GoodsList);
			// The same GoodsList reference goes out on a second event, so both listeners share one
			// list object.
			CEventManager.Instance.FireEvent<List<GC_DispatchEventList.ShopGoodsInfo>>(EEventType.NETMSG_SHOP_GOODS_SERVER_RETURN_STORE_TALK, re.GoodsList);

			// The next three events carry the whole message rather than just the list, giving
			// listeners the refresh fields and any other reply data too.
			CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_RetShopGoods>( EEventType.NETMSG_SHOP_PURCHASE_RECORD_UPDATE,re );
		    CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_RetShopGoods>(EEventType.NETMSG_SHOP_NEW_GOODS_SERVER_RETURN, re);
            CEventManager.Instance.FireEvent < GC_DispatchEventList.GC_RetShopGoods >(EEventType.UpdateShopGoods,re);
        }
	}
