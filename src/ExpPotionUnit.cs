/*
 * Fills one row of the potion list, either from a held potion through SetExpPotion or from a shop
 * entry through CreateExpPotion, and sends the matching request when the row's button is clicked.
 * The row's mode is not stored as a flag; OnClickOpBtn compares m_Op's text with the dictionary
 * strings the two setters wrote. Both setters use the widgets bound in Awake.
 */
using Games.Item;
using Shark;
using System;
using ixlavo.hotfix;
using UnityEngine;

public class ExpPotionUnit : ComponentBase
{ 
	//主内容
	public UIItemCtrl m_itemCtrl;
    public UILabel m_Desc;
    public UILabel m_OnUse;
    public UILabel m_Op;
    public UISprite m_CoinSprite;
    public UILabel m_CoinLabel;

    public int m_ItemId;
    public long m_ItemGuid;

    //商城
    public int m_ShopItemId;

    public override void Awake()
    {
        var comList = GetAttrList();

        m_Desc = comList.m_lstLabel[0];
        m_OnUse = comList.m_lstLabel[1];
        m_Op = comList.m_lstLabel[2];
        m_CoinSprite = comList.m_lstSprite[0];
        m_CoinLabel = comList.m_lstLabel[3];
        m_itemCtrl = CheckAndAddComp<UIItemCtrl>(comList.m_lstGameObj[0], true);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[0],OnClickOpBtn);
    }

    public override void Dispose()
    {

    }

    /// <summary>
    /// The percentage comes from the item's UseParam: its last two digits times 10, so UseParam
    /// 1015 gives 15 * 10 = 150%. When that value equals ExpCSData.ExpPotion, the row is marked as
    /// the potion in use.
    /// </summary>
    public void SetExpPotion(int ItemId, long ItemGuid,int ItemCount)
    {
        Tab_CommonItem commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(ItemId);
        if (commonItem != null)
        {
            CItem _obj = new CItem();
            _obj.ItemId = commonItem.Id;
            _obj.ItemCount = ItemCount;
            _obj.ItemShowGetPath = false;
            m_itemCtrl.ChangeItem(_obj);
            m_Desc.text = StrDictionary.GetClientDictionaryString("#{1672003}") + commonItem.UseParam % 100 * 10 + "%";
            m_Op.text = StrDictionary.GetClientDictionaryString("#{1662147}");
            m_ItemId = ItemId;
            // The guid is kept so that OpExpPotion can name this exact stack.
            m_ItemGuid = ItemGuid;
            if (GameManager.gameManager.PlayerDataPool.ExpCSData.ExpPotion == commonItem.UseParam % 100 * 10)
            {
                m_OnUse.gameObject.SetActive(true);
            }
            else
            {
                m_OnUse.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A shop row leaves m_ItemGuid at its default, stores the shop id, and hides the in-use
    /// marker. If the item row is missing, the description keeps its previous text.
    /// </summary>
    public void CreateExpPotion(int ShopItemId)
    {
        Tab_ShopItem shopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(ShopItemId);
        if (shopItem != null)
        {
            CItem _obj = new CItem();
            _obj.ItemId = shopItem.ItemID;
            _obj.ItemShowGetPath = false;
            m_itemCtrl.ChangeItem(_obj);
            Tab_CommonItem commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(shopItem.ItemID);
            if (commonItem != null)
            {
                m_Desc.text = StrDictionary.GetClientDictionaryString("#{1672003}") + commonItem.UseParam % 100 * 10 + "%";
            }
            m_Op.text = StrDictionary.GetClientDictionaryString("#{1662045}");
            m_ItemId = shopItem.ItemID;
            m_ShopItemId = ShopItemId;
            m_OnUse.gameObject.SetActive(false);
        }
    }

    public void OnClickOpBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)EEffectSoundId.EES_Button_Click);
        // Either path for the use text ends in OpExpPotion, whatever ExpPotion is currently
        // active.
        if (m_Op.text == StrDictionary.GetClientDictionaryString("#{1662147}"))
        {
            int tempExpPotion = GameManager.gameManager.PlayerDataPool.ExpCSData.ExpPotion;
            Tab_CommonItem commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_ItemId);
            if (commonItem != null && tempExpPotion > 0 && tempExpPotion != commonItem.UseParam % 100 * 10)
            {
                OpExpPotion();
            }
            else
            {
                OpExpPotion();
            }
        }
        if (m_Op.text == StrDictionary.GetClientDictionaryString("#{1662045}"))
        {
            // Buy request: Type 0, with the shop id placed in the ItemGuid field.
            var codeObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpPotion_Ask();
            codeObj.Type = (byte)0;
            codeObj.ItemGuid = m_ShopItemId;
            NetworkSystem.Instance.SendMessage(codeObj);
        }
    }

    /// <summary>
    /// Closes the UI first, then sends Type 1 with the held item's guid.
    /// </summary>
    public void OpExpPotion()
    {
        UIManager.CloseUI((int)EUIID.UI_ExpCS_New, true, false);

        var codeObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpPotion_Ask();
        codeObj.Type = (byte)1;
        codeObj.ItemGuid = m_ItemGuid;
        NetworkSystem.Instance.SendMessage(codeObj);
    }
}
