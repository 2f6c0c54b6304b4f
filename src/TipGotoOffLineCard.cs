/*
 * Shows a tip offering one offline card. It displays how many of a fixed item the bag holds out of
 * the one needed. On confirm it uses the item, buys it with bound gold or bound cash, or opens the
 * shop, and it always closes the tip afterwards. Awake binds the widgets and fills the panel once;
 * after that, backpack updates refresh the count only while the panel is enabled.
 */
using UnityEngine;
using ixlavo.hotfix;
using Games.Item;
using Shark;

class TipGotoOffLineCard : ComponentBase
{
    public int ItemId = 0;
    public int Cost = 0;

    private UILabel m_Num;
    private UIItemCtrl FJItem;
    private GameObject m_NoItem;
    private UILabel m_Dic;

    private int[] ShopId;

    void InitInspector()
    {
        // These assignments overwrite whatever the public fields held, so ItemId and Cost have
        // these values in every instance.
        ItemId = 103500006;
        Cost = 25;
        ShopId = new int[2] { 1000009, 4000005 };

        var list = rootTransform.GetComponent<AttributeList>();
        var objs = list.m_lstGameObj;
        var btn = list.m_lstUIButton;

        m_Num = objs[0].GetComponent<UILabel>();

        FJItem = CheckAndAddComp<UIItemCtrl>(objs[1]);
        // Clearing first leaves the item slot's button with a single handler, its own BtnOnClick,
        // whatever the prefab had attached.
        FJItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        FJItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(FJItem.BtnOnClick));

        m_NoItem = objs[2];
        m_Dic = objs[3].GetComponent<UILabel>();

        btn[0].onClick.Add(new EventDelegate(OnCloseClick));
        btn[1].onClick.Add(new EventDelegate(ConfigBtnOnClick));
    }
    public override void Awake()
    {
        InitInspector();
        InitPanel();
        // Passes the root's own name so the backpack listener is hooked at once instead of waiting
        // for a UIEnable event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent(EEventType.BackPackItemUpdate, UpdateNum);

    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.BackPackItemUpdate, UpdateNum);

    }

  

    public void UpdateNum()
    {
        int BagColor = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId);
        // With none in the bag, the zero is wrapped in NGUI color tags and the missing-item marker
        // is shown; otherwise the plain count, e.g. 2/1, is shown and the marker hidden.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId) == 0)
        {
            m_Num.text = "[FF3E3E]" + 0 + "[FFFFFF]" + "/1";
            m_NoItem.SetActive(true);
        }
        else
        {
            m_Num.text = BagColor.ToString() + "/1";
            m_NoItem.SetActive(false);
        }
    }

    public void InitPanel()
    {
        CItem item = new CItem();
        item.ItemShowGetPath = false;
        item.ItemId = ItemId;
        // Only InitPanel hands the item to the slot; UpdateNum later refreshes just the label and
        // the marker.
        item.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId);

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId) == 0)
        {
            m_Num.text = "[FF3E3E]" + 0 + "[FFFFFF]" + "/1";
            m_NoItem.SetActive(true);
        }
        else
        {
            m_Num.text = item.ItemCount.ToString() + "/1";
            m_NoItem.SetActive(false);
        }
        FJItem.ChangeItem(item);

        m_Dic.text = Utils.GetClientDictionaryString_WithNameSex("#{1600001}");
    }

    public void ConfigBtnOnClick()
    {
        int BagColor = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId);
        PlayerData.MONEY BagMone = GameManager.gameManager.PlayerDataPool.Money;
        long BindGold = BagMone.GetMoneyByType((int)EMoneyType.BindGold);
        long BindCash = BagMone.GetMoneyByType((int)EMoneyType.BindCash);

        // Choices are tried in order: use one owned card, buy with bound gold, buy with bound
        // cash, else open the shop. With Cost 25, a player holding no card, 10 bound gold and 40
        // bound cash takes the bound-cash branch.
        if (BagColor >= 1)
        {
            CItem _citem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(ItemId);
            Singleton<ObjManager>.GetInstance().MainPlayer.UseItem(_citem, 1);
        }
        else if (BindGold >= Cost)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyOffLineCard msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyOffLineCard();
            msg.ShopId = 6000005;
            NetworkSystem.Instance.SendMessage(msg);
        }
        else if (BindCash >= Cost)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyOffLineCard msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyOffLineCard();
            msg.ShopId = 1000009;
            NetworkSystem.Instance.SendMessage(msg);
        }
        else
        {
            UIManager.ShowUI(UIInfo.IBShopUI);
        }
        // The tip closes after every branch, including right after a buy request is sent or the
        // shop is opened.
        UIManager.CloseUI(UIInfo.TipGotoOffLineCard);
    }
    public void OnCloseClick()
    {
        UIManager.CloseUI(UIInfo.TipGotoOffLineCard);
    }

}
