/*
 * Shows a tip for an emotion class in one of two modes, buy or get. The static OnShowUI unpacks
 * its parameters and fires OnTipEmotion, which reaches Init through the handler registered during
 * Awake. Init stores the class id and mode, fills the item icon, description and price, and shows
 * the matching panel. The buy button reads the stored id and mode again to open the shop for that
 * item, then closes the tip.
 */
using UnityEngine;
using Shark;
using Games.Item;

public class TipEmotion : ComponentBase
{
	int m_EmotionClassId = -1;
	UIItemCtrl m_ItemCtrl;
	UILabel Desc;
	GameObject BuyPanel;
	UILabel Price;
	GameObject GetPanel;
	bool m_IsBuyState = false;

	public override void Awake()
	{
		InitAttrbute();
	}

	void InitAttrbute()
	{
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(rootTransform.Find("Bg/Item").gameObject, true, null);
		m_ItemCtrl.SetParam(false, true, true, true);
		m_ItemCtrl.SetDefaultButtonClick();

		Desc = rootTransform.Find("Bg/Desc").GetComponent<UILabel>();

		BuyPanel = rootTransform.Find("Bg/BuyPanel").gameObject;
		Price = rootTransform.Find("Bg/BuyPanel/Price").GetComponent<UILabel>();
		GetPanel = rootTransform.Find("Bg/GetPanel").gameObject;

		EventDelegate.Add(rootTransform.Find("Bg/BuyPanel/BuyBtn").GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnBuyBtnClick));
		EventDelegate.Add(rootTransform.Find("Bg/BuyPanel/CloseBtn").GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnCloseBtnClick));
		EventDelegate.Add(rootTransform.Find("Bg/GetPanel/CloseBtn").GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnCloseBtnClick));
		EventDelegate.Add(rootTransform.Find("CloseBtn").GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnCloseBtnClick));

		OnEnable();
	}

	public override void Dispose()
	{
		OnDisable();

		m_ItemCtrl = null;
		Desc = null;
		BuyPanel = null;
		Price = null;
		GetPanel = null;
	}

	void OnEnable()
	{
		CEventManager.Instance.RegisterEvent<int, bool>(EEventType.OnTipEmotion, new MyEventHandler<int,bool>(Init));
	}

	void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<int,bool>(EEventType.OnTipEmotion, new MyEventHandler<int,bool>(Init));
	}

	void Init(int nClassId, bool isBuy)
	{
		m_EmotionClassId = nClassId;
		m_IsBuyState = isBuy;
		Tab_EmotionClass classItem = DataInstance<Tab_EmotionClass>.Instance.GetDataById(nClassId);
		// An unknown id leaves the panels as they were, though the id and mode above are already
		// stored.
		if(classItem == null) return;

		CItem item = m_ItemCtrl.Item;
		// Reuses the control's existing item when there is one; CleanUp clears it before the new
		// item id is set.
		if(item == null) item = new CItem();
		item.CleanUp();
		item.ItemId = classItem.ItemId;
		m_ItemCtrl.ChangeItem(item);
		int msgId = m_IsBuyState ? 1700000 : 1700002;
		UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{" + msgId + "}"));
		int pc = ShopHelper.GetItemMoneyCost(classItem.ItemId, 1);
		UIManager.SetLabel(Price, pc.ToString());
		BuyPanel.SetActive(isBuy);
		GetPanel.SetActive(!isBuy);
	}

	public void OnCloseBtnClick()
	{
		UIManager.CloseUI(451);
	}
	
	public void OnBuyBtnClick()
	{
		// Only the buy mode set by the last Init can open the shop.
		if(m_IsBuyState == false) return;

		Tab_EmotionClass classItem = DataInstance<Tab_EmotionClass>.Instance.GetDataById(m_EmotionClassId);
		if(classItem == null) return;
		ShopHelper.OpenShopBuyItemById(classItem.ItemId);

		OnCloseBtnClick();
	}

	public static void OnShowUI(bool bSucc, object[] param)
	{
		// param[0] must be a boxed int and param[1] a boxed bool, or the unboxing casts throw
		// InvalidCastException; bSucc is not read.
		CEventManager.Instance.FireEvent<int, bool>(EEventType.OnTipEmotion, (int)param[0], (bool)param[1]);
	}
}
