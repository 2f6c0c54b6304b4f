/*
 * Runs a panel that shows the item needed to send a guild horn message, and sends the request.
 * Awake reads widgets from the attribute list, fills the panel once, and subscribes to view enable
 * and disable broadcasts so the panel refreshes each time it is re-enabled. Dispose unsubscribes
 * from both. The send button first checks the VIP level, then sends a network request carrying a
 * localized string built from the guild name.
 */
using Games.Item;
using Shark;
using System.Collections.Generic;
using UnityEngine;


internal class GuildHornUI : ComponentBase
{
	private UILabel CSDesc;

	private UILabel CSNeedItemDesc;

	private UILabel CSNeedMoneyDesc;

	private UIItemCtrl CSItemCtrl;

	private int NeedItemCount;

	private int NeedItemId;

	public override void Awake()
	{
		this.NeedItemCount = 1;
        this.NeedItemId = 103000017;
		this.InitInspector();
        // Fills the panel straight away, because the enable broadcast for this first activation
        // may not arrive through the subscription that follows.
        this.HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnEnableView, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnDisableView, new MyEventHandler<string>(this.HandleOnDisable));
	}

	private void InitInspector()
	{
		// Widget references depend on the order of the attribute lists: labels 0 to 2, game object
		// 0 for the item slot, button 0 to close and button 1 to send.
		AttributeList attrList = this.GetAttrList();
		List<GameObject> lstGameObj = attrList.m_lstGameObj;
		List<UILabel> lstLabel = attrList.m_lstLabel;
		List<UISprite> lstSprite = attrList.m_lstSprite;
		List<UITexture> lstTexture = attrList.m_lstTexture;
		List<UIButton> lstUIButton = attrList.m_lstUIButton;
		this.CSDesc = lstLabel[0];
		this.CSNeedItemDesc = lstLabel[1];
        this.CSNeedItemDesc = lstLabel[2];
		this.CSItemCtrl = this.CheckAndAddComp<UIItemCtrl>(lstGameObj[0], true, null);
		lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickClose)));
		lstUIButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickBtn)));
	}

	public void HandleOnEnable(string str)
	{
		// Enable and disable broadcasts carry a view name, and only events matching this panel's
		// root object are handled.
		if (!base.IsEqualObjName(str))
		{
			return;
		}
        this.initPanel();
	}

	public void HandleOnDisable(string str)
	{
		if (!base.IsEqualObjName(str))
		{
			return;
		}
	}

	private void initPanel()
	{
		CItem cItem = new CItem();
        cItem.ItemId = this.NeedItemId;
		this.CSItemCtrl.ChangeItem(cItem);
        int itemCountByDataId = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.NeedItemId);
        string arg;
        // The label reads "have/need", for example "0/1" or "3/1". The held count is colored with
        // UINeedGoldColor[1] only when it falls short of NeedItemCount.
        if (itemCountByDataId < this.NeedItemCount)
        {
            arg = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], itemCountByDataId.ToString());
        }
        else
        {
            arg = itemCountByDataId.ToString();
        }
        this.CSItemCtrl.SetCountLabel(string.Concat(new object[]
        {
            arg,
            "/",
            this.NeedItemCount
        }));
	}

	public void OnClickBtn()
	{
		// Players below VIP level 4 are shown the recharge tip, with the level 4 passed along, and
		// the horn panel closes without sending anything.
		if (GameManager.gameManager.PlayerDataPool.VipLvl < 4)
		{
            UIManager.ShowUI(UIInfo.RechargeTip, new UIManager.OnOpenUIDelegate(TipRecharge.OnOpenUI), new object[]
			{
                StrDictionary.GetClientDictionaryString("#{3347}", new object[0]),
                4
			});
            UIManager.CloseUI(UIInfo.GuildHorn, true, false);
			return;
		}
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuildHorn_Ask cG_GuildHorn_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuildHorn_Ask();
        // The request text is a localized string that has the player's guild name inserted as its
        // argument.
        cG_GuildHorn_Ask.Str = StrDictionary.GetClientDictionaryString("#{3345}", new object[]
		{
			GameManager.gameManager.PlayerDataPool.GuildName
		});
		NetworkSystem.Instance.SendMessage(cG_GuildHorn_Ask);
	}

	public void OnClickClose()
	{
        UIManager.CloseUI(UIInfo.GuildHorn, true, false);
	}

	public override void Dispose()
	{
		// Runs the disable path for this panel before unsubscribing, so that disposing takes the
		// same route as a hide.
		this.HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnEnableView, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnDisableView, new MyEventHandler<string>(this.HandleOnDisable));
	}
}
