/*
 * Lets the player look at three tiers of an item and buy one. Item IDs and shop item IDs sit in
 * two parallel lists whose positions match the child rows named "0", "1" and "2" under the item
 * list. Init fills each row's icon, name, info text and price. The click handlers recover the row
 * index by parsing the parent object's name and use it to index both lists. Buying checks the
 * player's money in the shop row's currency and either sends a buy request or opens the charge
 * box, and it closes the window in both cases.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;

public class VipRenew : ComponentBase
{
    /// <summary>
    /// These IDs pair by position with the shop IDs below: high, between and low become index 0, 1
    /// and 2 in both ComItemList and ShopItemList.
    /// </summary>
    private const int ComItemHigh = 103100004;

    private const int ComItemBetween = 103100003;

    private const int ComItemLow = 103100002;

    private const int ShopItemHigh = 1000019;

    private const int ShopItemBetween = 1000018;

    private const int ShopItemLow = 1000017;

    public GameObject m_ItemList;

    public GameObject m_Panel;

    private List<int> ComItemList = new List<int>();

    private List<int> ShopItemList = new List<int>();

    public override void Awake()
    {
        // Object 0 is the container of the three rows, and object 1 is the panel that holds the
        // Close button.
        List<GameObject> objArray = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_ItemList = objArray[0];
        m_Panel = objArray[1];
        ComItemList = new List<int>();
        ShopItemList = new List<int>();
        UIEventListener.Get(m_Panel.transform.Find("Close").gameObject).onClick = OnClickClose;
        // All three buy buttons share one handler, and the row is identified later from the
        // button's parent name.
        UIEventListener.Get(m_ItemList.transform.Find("0/Btn").gameObject).onClick = OnClickBuy;
        UIEventListener.Get(m_ItemList.transform.Find("1/Btn").gameObject).onClick = OnClickBuy;
        UIEventListener.Get(m_ItemList.transform.Find("2/Btn").gameObject).onClick = OnClickBuy;
        UIEventListener.Get(m_ItemList.transform.Find("0/ItemCtrl").gameObject).onClick = OnClickItem;
        UIEventListener.Get(m_ItemList.transform.Find("1/ItemCtrl").gameObject).onClick = OnClickItem;
        UIEventListener.Get(m_ItemList.transform.Find("2/ItemCtrl").gameObject).onClick = OnClickItem;
        HandleOnEnable(rootObj.name);
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        Init();
    }

    public void Init()
    {
        // The order of these Add calls decides which row each ID lands in, because index i maps to
        // the child named "i".
        ComItemList.Add(ComItemHigh);
        ComItemList.Add(ComItemBetween);
        ComItemList.Add(ComItemLow);
        ShopItemList.Add(ShopItemHigh);
        ShopItemList.Add(ShopItemBetween);
        ShopItemList.Add(ShopItemLow);
        for (int i = 0; i < ComItemList.Count; i++)
        {
            CItem item = new CItem();
            item.ItemId = ComItemList[i];
            // CheckAndAddComp attaches a UIItemCtrl when one is missing, and ChangeItem then shows
            // the item by ID alone.
            CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i + "/ItemCtrl").gameObject, true, null).ChangeItem(item);
            Tab_CommonItem dataById = DataInstance<Tab_CommonItem>.Instance.GetDataById(ComItemList[i]);
            // When a table lookup returns null, the name or price label keeps whatever text it
            // already had.
            if (dataById != null)
            {
                m_ItemList.transform.Find(i + "/Name").GetComponent<UILabel>().text = dataById.Name;
            }
            // Info strings use consecutive dictionary IDs: row 0 uses 590001, row 1 uses 590002
            // and row 2 uses 590003.
            m_ItemList.transform.Find(i + "/LabelInfo").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + (590001 + i) + "}", new object[0]);
            Tab_ShopItem shopItemTab = DataInstance<Tab_ShopItem>.Instance.GetDataById(ShopItemList[i]);
            if (shopItemTab != null)
            {
                m_ItemList.transform.Find(i + "/MoneyLabel").GetComponent<UILabel>().text = shopItemTab.PayGold.ToString();
            }
        }
    }

    public void OnClickItem(GameObject go)
    {
        // The clicked object is ItemCtrl. Its parent is the row, and that row's name ("0", "1" or
        // "2") is parsed into the list index, so the row names must stay numeric.
        go = go.transform.parent.gameObject;
        GameObject qualityObj = go.transform.Find("ItemCtrl/ItemQuality").gameObject;
        GameManager.gameManager.SoundManager.PlaySoundEffect(0x55f3, 1f);
        CItem tip = new CItem();
        tip.ItemId = ComItemList[int.Parse(go.name)];
        // The tip is anchored at the quality sprite. Its world position is converted into the
        // first UIRoot's local space, then moved right by half the width and up by half the height
        // plus 3.5. For an 80 by 80 sprite that adds 40 and 43.5. Width and height divide as
        // integers, so a width of 81 still adds 40.
        Vector3 screenPos = UIRoot.list[0].transform.InverseTransformPoint(qualityObj.transform.position);
        screenPos.x += qualityObj.GetComponent<UISprite>().width / 2;
        screenPos.y += (qualityObj.GetComponent<UISprite>().height / 2) + 3.5f;
        PopTip.Instance.ToPopItemTips(tip, null, screenPos, true, false, true, -1, -1, false, -1);
    }

    public void OnClickClose(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(0x55f3, 1f);
        UIManager.CloseUI(EUIWindow.VipRenew, true, false, null, new object[0]);
    }

    public void OnClickBuy(GameObject go)
    {
        // This handler is bound to Btn, so the row index again comes from the parent's name.
        go = go.transform.parent.gameObject;
        Tab_ShopItem dataById = DataInstance<Tab_ShopItem>.Instance.GetDataById(ShopItemList[int.Parse(go.name)]);
        if (dataById != null)
        {
            // Affordability compares the player's money of the row's GoldType with PayGold, and
            // the request always asks for one unit.
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(dataById.GoldType) >= dataById.PayGold)
            {
                Shark.GC_DispatchEventList.CG_ShopBuy_Ask cG_ShopBuy_Ask = new Shark.GC_DispatchEventList.CG_ShopBuy_Ask();
                cG_ShopBuy_Ask.shopItemId = dataById.ID;
                cG_ShopBuy_Ask.shopItemNum = 1;
                cG_ShopBuy_Ask.moneyType = dataById.GoldType;
                NetworkSystem.Instance.SendMessage(cG_ShopBuy_Ask);
                OnClickClose(null);
            }
            else
            {
                // When the player cannot afford it, the charge box opens and this window still
                // closes.
                UIManager.ShowUI(EUIWindow.ChargeBox, null, new object[0]);
                GameManager.gameManager.SoundManager.PlaySoundEffect(0x55f3, 1f);
                OnClickClose(null);
            }
        }
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EnableUI, new MyEventHandler<string>(HandleOnEnable));
    }
}
