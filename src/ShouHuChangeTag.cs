/*
 * A shop entry tag that shows an item with its price and currency sprite, and sends a request to
 * buy one unit when its button is clicked. Init must run before any click, because it binds the
 * widgets and the click handler and stores the shop id and currency type that OnClickBtn reads.
 * The price is read again from the shop table at click time.
 */
using Games.Item;
using Shark;
using System.Collections.Generic;
using UnityEngine;
public class ShouHuChangeTag : ComponentBase
{
    public UILabel m_MoneyLabel;
    public UISprite m_MoneySprite;
    public UIItemCtrl m_ItemCtrl;

    public GameObject m_Btn;
    private int ShopId;
    private int MoneyType;
    //初始化
    public void Init(CItem ItemCtrl,   int nShopId)
    {
        // The attribute list must hold at least four game objects in this order.
        List<GameObject> obj = GetAttrList().m_lstGameObj;
        m_MoneyLabel = obj[0].GetComponent<UILabel>();
        m_MoneySprite = obj[1].GetComponent<UISprite>();
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(obj[2]);	// 道具
        m_Btn = obj[3];
        UIEventListener.Get(m_Btn).onClick = OnClickBtn;
        ShopId = nShopId;
        Tab_ShopItem shopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(ShopId);
        if (shopItem == null)
        {
            return;
        } 
        m_MoneyLabel.text = shopItem.PayGold.ToString();
        // Currency type 21 gets one sprite; every other type gets the other.
        if (shopItem.GoldType == 21)
        {
            m_MoneySprite.spriteName = "gold_015";
        }
        else
        {
            m_MoneySprite.spriteName = "gold_003";
        }
        // This is set only after the row is found, so on a missing row ShopId is already updated
        // but MoneyType keeps its earlier value.
        MoneyType = shopItem.GoldType;
        m_ItemCtrl.ChangeItem(ItemCtrl);
    }
	
	//点击事件
    public void OnClickBtn(GameObject m_Go)
    {
		#region 购买物品消息
		long dwMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(MoneyType);

		//检查钱的数量
        Tab_ShopItem shopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(ShopId);
        if (shopItem == null)
        {
            return;
        }
        
		// With too little money, the lack-money window opens and this UI closes instead of sending
		// the request.
		if( shopItem.PayGold > dwMoney)
		{
			UIManager.ShowUI(UIInfo.LackMoneyUI);
            UIManager.CloseUI(UIInfo.ShouHuChangeTag);
			return;
		}
		GC_DispatchEventList.CG_ShopBuy_Ask msg = new GC_DispatchEventList.CG_ShopBuy_Ask();
		msg.moneyType = MoneyType;
		msg.shopItemId = ShopId;
		msg.shopItemNum = 1;
		NetworkSystem.Instance.SendMessage(msg);
		#endregion
    }
}
