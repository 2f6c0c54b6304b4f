/*
 * Sets up the item-detail popup's left and right action buttons for three item families (the
 * XingZhang, ShenShou and JuHun items) and handles the clicks on those buttons. Each Init method
 * reads the item's config row and player state, then chooses label text and a click handler. A
 * single left-side action goes straight onto m_LeftBtn; two or more turn m_LeftBtn into a "more"
 * button. The Init methods share m_JustOne, m_BtnGrid and m_CurLeftBtnList with the rest of the
 * class, and the selected item fields must be set before any click fires, because the handlers
 * read them again at click time. Most handlers send one request to the server with the selected
 * item's guid and then close the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.Item;
using Games.GlobeDefine;

public partial class ItemButtonLogic : ComponentBase
{
    /// <summary>
    /// Fills m_BtnGrid with one button per left-side action the selected XingZhang item allows,
    /// then sizes m_LeftBtn from the grid's child count. m_JustOne ends as the type of the last
    /// button added, so when exactly one button exists it names that one. Example: quality 5, at
    /// max level, step 1, not equipped, from an older season gives three buttons (SJ, FJ, Fav), so
    /// the "more" branch runs.
    /// </summary>
    private void InitXingZhangLeftBtn(bool bIsEquiped)
    {
        // Clears buttons from the previous selection so the child count checked below counts only
        // the buttons added here.
        NGUITools.DestroyChildren(m_BtnGrid.transform);
        Tab_XingZhangItemBase tabData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(m_SelectXingZhangItem.Id);
        // With no config row the grid stays empty and m_LeftBtn keeps its previous state, because
        // the visibility logic at the end is skipped.
        if (tabData == null)
            return;

        // Only quality 5 and above gets the SJ or QH button: SJ when the level has reached
        // MaxLevel, QH otherwise.
        if (tabData.Quality >= 5)
        {
            if (tabData.MaxLevel == m_SelectXingZhangItem.Level)
            {
                GameObject goItem = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                goItem.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662156);
                UIEventListener.Get(goItem).onClick = XingZhangSJBtnOnClick;
                m_JustOne = EItemLeftBtnType.Type_XingZhangSJ;
            }
            else
            {
                GameObject goItem = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                goItem.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909011);
                UIEventListener.Get(goItem).onClick = XingZhangQHBtnOnClick;
                m_JustOne = EItemLeftBtnType.Type_XingZhangQH;
            }
        }

        // The FJ and Fav actions are offered only for items that are not equipped.
        if (!bIsEquiped)
        {
            if (tabData.Quality >= 5 && tabData.Step == 1)
            {
                GameObject flyingItem = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                flyingItem.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909999);
                UIEventListener.Get(flyingItem).onClick = XingZHangFJBtnOnClick;
                m_JustOne = EItemLeftBtnType.Type_XingZhangFJ;
            }

            // Fav is offered only when the item belongs to a season other than the current one.
            if (GameManager.gameManager.PlayerDataPool.XingZhangData.GetCurrentXingZhangSeason() != m_SelectXingZhangItem.SeasonId)
            {
                GameObject goItem = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                goItem.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909997);
                UIEventListener.Get(goItem).onClick = XingZhangFavBtnOnClick;
                m_JustOne = EItemLeftBtnType.Type_XingZhangFav;
            }
        }

        UILabel contentLabel = m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>();
        // Zero buttons hides the left button, and one button is shown directly through
        // JustOneLeftBtn. Two or more keep the grid's scroll view hidden and make m_LeftBtn open
        // it through MoreBtnonClick.
        if (m_BtnGrid.transform.childCount == 0)
        {
            m_LeftBtn.SetActive(false);
        }
        else if (m_BtnGrid.transform.childCount == 1)
        {
            m_LeftBtn.SetActive(true);
            m_BtnScrollView.gameObject.SetActive(false);
            JustOneLeftBtn();
        }
        else
        {
            m_BtnScrollView.gameObject.SetActive(false);
            m_LeftBtn.SetActive(true);
            m_Arrow.SetActive(true);
            contentLabel.text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909014);
            UIEventListener.Get(m_LeftBtn).onClick = MoreBtnonClick;
        }
    }

    /// <summary>
    /// The right button toggles between unequip for equipped items and equip otherwise, and only
    /// its label and handler change.
    /// </summary>
    private void InitXingZhangRightBtn(bool bIsEquiped)
    {
        if (bIsEquiped)
        {
            m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909005);
            UIEventListener.Get(m_RightBtn).onClick = XingZhangUnEquipBtnOnClick;
        }
        else
        {
            m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909012);
            UIEventListener.Get(m_RightBtn).onClick = XingZhangEquipBtnOnClick;
        }
    }

    /// <summary>
    /// Swaps the right button to the unfavourite action, replacing any equip or unequip handler set
    /// earlier.
    /// </summary>
    private void InitXingZhangUnFavBtn()
    {
        m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909996);
        UIEventListener.Get(m_RightBtn).onClick = XingZhangUnFavBtnOnClick;
    }
    /// <summary>
    /// Each of the XingZhang request handlers has the same shape: build the request, copy the
    /// selected item's guid, send it and close the popups. None of them waits for a reply or checks
    /// anything on the client first.
    /// </summary>
    public void XingZhangEquipBtnOnClick(GameObject vObj)
    {
        CG_EquipXingZhang_Ask vAsk = new CG_EquipXingZhang_Ask();
        vAsk.Guid = m_SelectXingZhangItem.Guid;
        NetworkSystem.Instance.SendMessage(vAsk);
        ClosePopUI();
    }

    public void XingZhangUnEquipBtnOnClick(GameObject vObj)
    {
        CG_UnEquipXingZhang_Ask vAsk = new CG_UnEquipXingZhang_Ask();
        vAsk.Guid = m_SelectXingZhangItem.Guid;
        NetworkSystem.Instance.SendMessage(vAsk);
        ClosePopUI();
    }

    public void XingZhangSJBtnOnClick(GameObject vObj)
    {
    }

    public void XingZhangQHBtnOnClick(GameObject vObj)
    {
    }

    public void XingZhangFavBtnOnClick(GameObject vObj)
    {
        CG_FavXingZhang_Ask vAsk = new CG_FavXingZhang_Ask();
        vAsk.Guid = m_SelectXingZhangItem.Guid;
        NetworkSystem.Instance.SendMessage(vAsk);
        ClosePopUI();
    }

    public void XingZhangUnFavBtnOnClick(GameObject vObj)
    {
        CG_UnFavXingZhang_Ask vAsk = new CG_UnFavXingZhang_Ask();
        vAsk.Guid = m_SelectXingZhangItem.Guid;
        NetworkSystem.Instance.SendMessage(vAsk);
        ClosePopUI();
    }

    public void XingZHangFJBtnOnClick(GameObject vObj)
    {
        CG_XingZhangDecompose_Ask vAsk = new CG_XingZhangDecompose_Ask();
        vAsk.Guid = m_SelectXingZhangItem.Guid;
        NetworkSystem.Instance.SendMessage(vAsk);
        ClosePopUI();
    }

    /// <summary>
    /// Stores the item and unit id before building the buttons, because the ShenShou handlers read
    /// m_SelectShenShouItem and m_nShenShouUnitId when a click happens.
    /// </summary>
    public void InitPetEquipBtn(SMDShenShouItem vItem, bool bIsEquiped, int nUnitId)
    {
        m_SelectShenShouItem = vItem;
        m_nShenShouUnitId = nUnitId;
        InitShenShouLeftBtn(bIsEquiped);
        InitShenShouRightBtn(bIsEquiped);
    }

    /// <summary>
    /// The left button is activated, then hidden again for unequipped items, so only equipped items
    /// get the strengthen (QH) action. The grid is cleared so no XingZhang or JuHun buttons from a
    /// previous item remain.
    /// </summary>
    private void InitShenShouLeftBtn(bool bIsEquiped)
    {
        m_LeftBtn.SetActive(true);
        m_Arrow.SetActive(false);
        NGUITools.DestroyChildren(m_BtnGrid.transform);
        if (bIsEquiped)
        {
            m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909011);
            UIEventListener.Get(m_LeftBtn).onClick = ShenShouQHBtnOnClick;
        }
        else
        {
            m_LeftBtn.SetActive(false);
        }
    }

    private void InitShenShouRightBtn(bool bIsEquiped)
    {
        if (bIsEquiped)
        {
            m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909005);
            UIEventListener.Get(m_RightBtn).onClick = ShenShouUnEquipedBtnOnClick;
        }
        else
        {
            m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909012);
            UIEventListener.Get(m_RightBtn).onClick = ShenShouEnEquipedBtnOnClick;
        }
    }

    /// <summary>
    /// Closes the popups first, then equips the item only if its quality meets the unit's
    /// requirement for that slot. A missing config row ends the method silently.
    /// </summary>
    private void ShenShouEnEquipedBtnOnClick(GameObject vObj)
    {
        ClosePopUI();
        Tab_ShenShouBase tabShenShouBase = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(m_nShenShouUnitId);
        if (tabShenShouBase == null)
            return;
        Tab_ShenShouEquipBase tabShenShouEquipBase = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_SelectShenShouItem.Id);
        if (tabShenShouEquipBase == null)
            return;
        // Component is used as a 1-based slot index into EquipQualityList. Example: Component 3
        // reads EquipQualityList[2]. If that required quality is 4 and the item's quality is 3,
        // tip 7103 shows with the name of quality 4 and no request is sent.
        if (tabShenShouBase.EquipQualityList[tabShenShouEquipBase.Component - 1] > tabShenShouEquipBase.Quality)
        {
            MessageTipManager.ShowTips(7103, Utils.GetQualityName(tabShenShouBase.EquipQualityList[tabShenShouEquipBase.Component - 1]));
        }
        else
        {
            CG_EquipShenShouItem_Ask vAsk = new CG_EquipShenShouItem_Ask();
            vAsk.Guid = m_SelectShenShouItem.Guid;
            vAsk.Id = m_nShenShouUnitId;
            NetworkSystem.Instance.SendMessage(vAsk);
        }

    }

    /// <summary>
    /// When the unit is the selected one, the unequip runs only after the player confirms in an
    /// OK/Cancel box. Otherwise it runs at once. The popup closes right away in both cases, without
    /// waiting for the box.
    /// </summary>
    private void ShenShouUnEquipedBtnOnClick(GameObject vObj)
    {
        if (GameManager.gameManager.PlayerDataPool.ShenShouData.IsSelect(m_nShenShouUnitId))
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7100}")
                , null, UnEquipShenShouEquip, null, NGUIText.Alignment.Left);
        }
        else
        {
            UnEquipShenShouEquip();
        }
        ClosePopUI();
    }

    /// <summary>
    /// Refuses to unequip when ShenShouBagList already holds 80 or more entries, showing tip 7108
    /// instead. Unequip reuses the equip request with IsUnEquip set to true.
    /// </summary>
    void UnEquipShenShouEquip()
    {
        if (GameManager.gameManager.PlayerDataPool.ShenShouData.ShenShouBagList.Count >= 80)
        {
            MessageTipManager.ShowTips(7108);
        }
        else
        {
            CG_EquipShenShouItem_Ask vAsk = new CG_EquipShenShouItem_Ask();
            vAsk.Guid = m_SelectShenShouItem.Guid;
            vAsk.Id = m_nShenShouUnitId;
            vAsk.IsUnEquip = true;
            NetworkSystem.Instance.SendMessage(vAsk);
        }
    }

    /// <summary>
    /// Opens the strengthen UI through an event that carries the item guid, then closes the popups.
    /// </summary>
    private void ShenShouQHBtnOnClick(GameObject vObj)
    {
        CEventManager.Instance.FireEvent(EEventType.UI_OpenShenShouQiangHua, m_SelectShenShouItem.Guid);
        ClosePopUI();
    }

    /// <summary>
    /// Items above quality 2 always ask for confirmation, with a sound and the item name in its
    /// quality colour. Lower qualities ask only when the unit is selected, and otherwise sell at
    /// once. Each confirm box calls SellShenShouItem on OK.
    /// </summary>
    private void ShenShouSellBtnOnClick(GameObject vObj)
    {
        Tab_ShenShouEquipBase tabShenShouEquipBase = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_SelectShenShouItem.Id);
        if (tabShenShouEquipBase == null)
            return;
        if (tabShenShouEquipBase.Quality > 2)
        {
            // Indexes ItemQualityColor by the raw quality value, so that value must be a valid
            // index into the colour table.
            string message = ColorManager.ItemQualityColor[tabShenShouEquipBase.Quality] + StrDictionary.GetClientDictionaryString("#{11657}", tabShenShouEquipBase.Name);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            MessageBoxLogic.OpenOKCancelBox(message, "", SellShenShouItem, null, NGUIText.Alignment.Center);
        }
        else
        {
            if (GameManager.gameManager.PlayerDataPool.ShenShouData.IsSelect(m_nShenShouUnitId))
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7117}")
                    , null, SellShenShouItem, null, NGUIText.Alignment.Left);
            }
            else
            {
                SellShenShouItem();
            }
        }
        ClosePopUI();
    }

    /// <summary>
    /// Looks the config row up again because it can run later as a confirm-box callback. A negative
    /// SellPrice stops the sale, while zero still sends it.
    /// </summary>
    void SellShenShouItem()
    {
        Tab_ShenShouEquipBase tabShenShouEquipBase = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_SelectShenShouItem.Id);
        if (tabShenShouEquipBase == null)
            return;
        if (tabShenShouEquipBase.SellPrice < 0)
            return;
        CG_SellShenShouItem vAsk = new CG_SellShenShouItem();
        vAsk.ItemGuid = m_SelectShenShouItem.Guid;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    /// <summary>
    /// Sets the JuHun right button. Rows with a negative LevelupType only offer decompose. Any
    /// other value offers level-up when equipped and equip when not.
    /// </summary>
    private void InitJuHunRightBtn(bool isEquiped)
    {
        m_RightBtn.SetActive(true);
        UILabel contentLabel = m_RightBtn.transform.Find("Label").GetComponent<UILabel>();

        Tab_JuHunAttr tabData = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(m_SelectItem.ItemId);
        if (tabData == null)
            return;

        if (tabData.LevelupType < 0)
        {
            UIManager.SetLabel(contentLabel, StrDictionary.GetSimpleString(1662133));
            UIEventListener.Get(m_RightBtn).onClick = OnDecomposeJuHunBtnClick;
        }
        else
        {
            if (isEquiped)
            {
                UIManager.SetLabel(contentLabel, StrDictionary.GetSimpleString(EClientDictionaryID.SC_909209));
                UIEventListener.Get(m_RightBtn).onClick = OnLevelUpJuHunBtnClick;
            }
            else
            {
                UIManager.SetLabel(contentLabel, StrDictionary.GetSimpleString(EClientDictionaryID.SC_909210));
                UIEventListener.Get(m_RightBtn).onClick = OnEquipJuHunBtnClick;
            }
        }
    }

    /// <summary>
    /// Builds m_CurLeftBtnList for the selected JuHun item and picks the left button's form from
    /// its length. The equipped path always starts with UnEquip, so its list is never empty. The
    /// unequipped path adds nothing unless LevelupType is above 0, and then the left button is
    /// hidden.
    /// </summary>
    private void InitJuHunLeftBtn(bool isEquiped)
    {
        // 清空列表
        m_CurLeftBtnList.Clear();

        // 销毁产生的btn
        NGUITools.DestroyChildren(m_BtnGrid.transform);

        Tab_JuHunAttr tabData = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(m_SelectItem.ItemId);
        if (tabData == null) return;

        if (isEquiped)
        {
            // For equipped items m_JustOne stays UnEquip, because UnEquip is the only entry
            // whenever the list has one element here: a ToughMan or HealthMan item with no compose
            // recipe.
            m_JustOne = EItemLeftBtnType.Type_JuHunUnEquip;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunUnEquip);
            if (tabData.Type == (int)JuHunType.ToughMan || tabData.Type == (int)JuHunType.HealthMan)
            {
                // GetGotoComposeId scans the whole compound table on each call, and a result above
                // 0 means some recipe uses this item.
                if (GetGotoComposeId(m_SelectItem.ItemId) > 0)
                {
                    m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunCompose);
                }
            }
            else if (tabData.Type == (int)JuHunType.ToughProPoint || tabData.Type == (int)JuHunType.HealthProPoint)
            {
                if (GetGotoComposeId(m_SelectItem.ItemId) > 0)
                {
                    m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunProCompose);
                }

                m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunSplit);
            }
            else if (tabData.Type == (int)JuHunType.ToughShengLing || tabData.Type == (int)JuHunType.HealthShengLing)
            {
                if (GetGotoComposeId(m_SelectItem.ItemId) > 0)
                {
                    m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunShengLingCompose);
                }

                m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunSplit);
            }
            else
            {
                m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunSplit);
            }
        }
        else
        {
            if (tabData.LevelupType > 0)
            {
                if (tabData.Type == (int)JuHunType.ToughMan || tabData.Type == (int)JuHunType.HealthMan)
                {
                    m_JustOne = EItemLeftBtnType.Type_JuHunDecompose;
                    m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunDecompose);
                    if (GetGotoComposeId(m_SelectItem.ItemId) > 0)
                    {
                        m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunCompose);
                    }
                }
                else if (tabData.Type == (int)JuHunType.ToughProPoint || tabData.Type == (int)JuHunType.HealthProPoint)
                {
                    // m_JustOne starts as Split and becomes the compose type when a recipe exists.
                    // Example: with a recipe the list is [ProCompose, Split], m_JustOne is
                    // ProCompose and the count is 2. Without a recipe the list is [Split] and
                    // m_JustOne matches it for the single-button path.
                    m_JustOne = EItemLeftBtnType.Type_JuHunSplit;
                    if (GetGotoComposeId(m_SelectItem.ItemId) > 0)
                    {
                        m_JustOne = EItemLeftBtnType.Type_JuHunProCompose;
                        m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunProCompose);
                    }
                    m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunSplit);
                }
                else if (tabData.Type == (int)JuHunType.ToughShengLing || tabData.Type == (int)JuHunType.HealthShengLing)
                {
                    m_JustOne = EItemLeftBtnType.Type_JuHunSplit;
                    if (GetGotoComposeId(m_SelectItem.ItemId) > 0)
                    {
                        m_JustOne = EItemLeftBtnType.Type_JuHunShengLingCompose;
                        m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunShengLingCompose);
                    }
                    m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunSplit);
                }
                else
                {
                    m_JustOne = EItemLeftBtnType.Type_JuHunSplit;
                    m_CurLeftBtnList.Add(EItemLeftBtnType.Type_JuHunSplit);
                }
            }
        }

        UILabel contentLabel = m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>();
        // Count 1 uses m_JustOne through JustOneLeftBtn. Count 2 shows both buttons directly only
        // when the popup came from the open-JuHun action, and otherwise falls back to the "more"
        // button like counts of 3 or above.
        if (m_CurLeftBtnList.Count == 0)
        {
            m_LeftBtn.SetActive(false);
        }
        else if (m_CurLeftBtnList.Count == 1)
        {
            JustOneLeftBtn();
        }
        else if (m_CurLeftBtnList.Count == 2)
        {
            if (m_CommonData != null && m_CommonData.Id == (int)(EItemActionType.ITEM_ACT_TYPE_OPEN_JUHUN))
            {
                JustTwoLeftBtn();
            }
            else
            {
                UpdateItemLeftBtn();
                m_LeftBtn.SetActive(true);
                m_Arrow.SetActive(true);
                contentLabel.text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909014);
                UIEventListener.Get(m_LeftBtn).onClick = MoreBtnonClick;
            }
        }
        else
        {
            UpdateItemLeftBtn();
            m_LeftBtn.SetActive(true);
            m_Arrow.SetActive(true);
            contentLabel.text = StrDictionary.GetSimpleString(EClientDictionaryID.SC_909014);
            UIEventListener.Get(m_LeftBtn).onClick = MoreBtnonClick;
        }
    }

    /// <summary>
    /// The server request is sent only when CanDecomposeJuHun allows it, but the popup closes
    /// either way. The request takes a list, filled here with the single selected guid.
    /// </summary>
    public void OnDecomposeJuHunBtnClick(GameObject go)
    {
        if (GameManager.gameManager.PlayerDataPool.JuHunData.CanDecomposeJuHun(m_SelectItem.ItemId))
        {
            CG_DecomposeJuHun_Ask vAsk = new CG_DecomposeJuHun_Ask();
            vAsk.List.Add(m_SelectItem.ItemGuid);
            NetworkSystem.Instance.SendMessage(vAsk);
        }
        UIManager.CloseUI(EUIID.UI_ItemButtonLogic, true, false);
    }

    /// <summary>
    /// Equip and unequip follow the decompose pattern: check on the client with the player's JuHun
    /// data, send only on success, always close the popup.
    /// </summary>
    public void OnEquipJuHunBtnClick(GameObject go)
    {
        if (GameManager.gameManager.PlayerDataPool.JuHunData.CanEquipJuHunData(m_SelectItem.ItemGuid, true))
        {
            CG_EquipJuHun_Ask vAsk = new CG_EquipJuHun_Ask();
            vAsk.Guid = m_SelectItem.ItemGuid;
            NetworkSystem.Instance.SendMessage(vAsk);
        }
        UIManager.CloseUI(EUIID.UI_ItemButtonLogic, true, false);
    }

    public void OnUnEquipJuHunBtnClick(GameObject go)
    {
        if (GameManager.gameManager.PlayerDataPool.JuHunData.CanUnEquipJuHun(m_SelectItem.ItemGuid))
        {
            CG_UnEquipJuHun_Ask vAsk = new CG_UnEquipJuHun_Ask();
            vAsk.Guid = m_SelectItem.ItemGuid;
            NetworkSystem.Instance.SendMessage(vAsk);
        }
        UIManager.CloseUI(EUIID.UI_ItemButtonLogic, true, false);
    }

    /// <summary>
    /// Returns the CompoundID of a compound-table entry whose RequireIDList contains nId, or -1
    /// when none does. The break leaves only the inner loop, so the outer scan goes on and a later
    /// matching entry overwrites the result. Negative list entries are skipped.
    /// </summary>
    public int GetGotoComposeId(int nId)
    {
        int nComposeId = -1;
        foreach (var item in DataInstance<Tab_ItemCompoundBase>.Instance.GetData())
        {
            for (int i = 0; i < item.Value.RequireIDList.Count; ++i)
            {
                if (item.Value.RequireIDList[i] >= 0)
                {
                    if (item.Value.RequireIDList[i] == nId)
                    {
                        nComposeId = item.Value.CompoundID;
                        break;
                    }
                }
            }
        }
        return nComposeId;
    }

    /// <summary>
    /// The compose id is passed to ShowUI and comes back as objs[0] in the callback. Example: id 12
    /// caches 12 * 10 + 3 = 123, while -1 caches 3. The event then sets the mini compose window to
    /// item mode.
    /// </summary>
    public void OnComposeJuHunBtnClick(GameObject go)
    {
        int nCompose = GetGotoComposeId(m_SelectItem.ItemId);
        UIManager.ShowUI(EUIID.UI_Mini_Compose, (param, objs) =>
        {
            UIManager.AddCacheUIInfo(((int)objs[0] > 0 ? nCompose * 10 : 0) + 3);
            CEventManager.Instance.FireEvent(EEventType.UI_SetMiniComposeType, (int)EMiniComposeType.EMCT_ITEM);
        }, nCompose);
        UIManager.CloseUI(EUIID.UI_ItemButtonLogic, true, false);
    }

    /// <summary>
    /// Level-up is delegated by an event with the item guid, and nothing is checked or sent to the
    /// server here.
    /// </summary>
    public void OnLevelUpJuHunBtnClick(GameObject go)
    {
        CEventManager.Instance.FireEvent(EEventType.UI_UPGRADE_JUHUN, m_SelectItem.ItemGuid);
        UIManager.CloseUI(EUIID.UI_ItemButtonLogic, true, false);
    }

    /// <summary>
    /// Builds a confirmation text listing the item and its components, and sends the split only
    /// after the player confirms. The compound row is looked up by the item's own id, and
    /// RequireIDList must have at least two entries because indices 0 and 1 are read.
    /// </summary>
    public void OnSplitJuHunBtnClick(GameObject go)
    {
        if (GameManager.gameManager.PlayerDataPool.JuHunData.CanSplitJuHun(m_SelectItem.ItemId))
        {
            Tab_ItemCompoundBase tabItemCompoundBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(m_SelectItem.ItemId);
            if (tabItemCompoundBase == null)
                return;

            Tab_CommonItem tabComonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
            if (tabComonItem == null)
                return;

            string message = StrDictionary.GetClientDictionaryString("#{85004}");
            int nItemId2 = tabItemCompoundBase.RequireIDList[1];
            string itemTips = null;

            Tab_CommonItem tabComonItem1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(tabItemCompoundBase.RequireIDList[0]);
            if (tabComonItem1 == null)
                return;

            // A second component above 0 selects the three-item text; otherwise the two-item text
            // is used. The cost value fills either the tough or the health slot according to
            // CostType, with 0 in the other.
            if (tabItemCompoundBase.RequireIDList[1] > 0)
            {
                Tab_CommonItem tabComonItem2 = DataInstance<Tab_CommonItem>.Instance.GetDataById(tabItemCompoundBase.RequireIDList[1]);
                if (tabComonItem2 == null)
                    return;

                itemTips = StrDictionary.GetClientDictionaryString("#{85005}",
                    ChatTool.SetTextColor(ColorManager.ItemQualityColor[tabComonItem.Quality], tabComonItem.Name),
                    ChatTool.SetTextColor(ColorManager.ItemQualityColor[tabComonItem1.Quality], tabComonItem1.Name),
                    ChatTool.SetTextColor(ColorManager.ItemQualityColor[tabComonItem2.Quality], tabComonItem2.Name),
                    tabItemCompoundBase.CostType == (int)ZhenQiType.ToughExp ? tabItemCompoundBase.CostValue : 0,
                    tabItemCompoundBase.CostType == (int)ZhenQiType.HealthExp ? tabItemCompoundBase.CostValue : 0,
                    GameManager.gameManager.PlayerDataPool.JuHunData.GetJuHunComposeExp(m_SelectItem.ItemId, m_SelectItem.ItemCount));
            }
            else
            {

                itemTips = StrDictionary.GetClientDictionaryString("#{85002}",
                    ChatTool.SetTextColor(ColorManager.ItemQualityColor[tabComonItem.Quality], tabComonItem.Name),
                    ChatTool.SetTextColor(ColorManager.ItemQualityColor[tabComonItem1.Quality], tabComonItem1.Name),
                    tabItemCompoundBase.CostType == (int)ZhenQiType.ToughExp ? tabItemCompoundBase.CostValue : 0,
                    tabItemCompoundBase.CostType == (int)ZhenQiType.HealthExp ? tabItemCompoundBase.CostValue : 0,
                    GameManager.gameManager.PlayerDataPool.JuHunData.GetJuHunComposeExp(m_SelectItem.ItemId, m_SelectItem.ItemCount));
            }

            // The item guid is passed as the box's user data, and SplitJuHun receives it back as
            // an object and casts it to long.
            MessageBoxLogic.OpenOKCancelBox(itemTips, message, SplitJuHun, null, m_SelectItem.ItemGuid, null, NGUIText.Alignment.Left);
        }
        UIManager.CloseUI(EUIID.UI_ItemButtonLogic, true, false);
    }

    public void SplitJuHun(object obj)
    {
        CG_SplitJuHun vAsk = new CG_SplitJuHun();
        vAsk.Guid = (long)obj;
        NetworkSystem.Instance.SendMessage(vAsk);
    }

    /// <summary>
    /// A FuntionOpenID of -1 means the action has no gate and always passes. Otherwise the player's
    /// function-open bit decides, and a locked tip shows only if the function table has a row for
    /// that id.
    /// </summary>
    bool CheckFunctionOpen()
    {
        if (m_CommonData.FuntionOpenID != -1)
        {
            bool bOpen = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, m_CommonData.FuntionOpenID);
            if (!bOpen)
            {
                Tab_FunctionBase funtionOpenAttr = DataInstance<Tab_FunctionBase>.Instance.GetDataById(m_CommonData.FuntionOpenID);
                if (funtionOpenAttr != null)
                {
                    MessageTipManager.ShowTips(funtionOpenAttr.LockedTipsID);
                }
            }
            return bOpen;
        }
        return true;
    }

    /// <summary>
    /// Same check for an explicit id, without the -1 shortcut, so the id must be a valid bit index.
    /// </summary>
    bool CheckFunctionOpen(int nFuncId)
    {
        bool bOpen = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, nFuncId);
        if (!bOpen)
        {
            Tab_FunctionBase funtionOpenAttr = DataInstance<Tab_FunctionBase>.Instance.GetDataById(nFuncId);
            if (funtionOpenAttr != null)
            {
                MessageTipManager.ShowTips(funtionOpenAttr.LockedTipsID);
            }
        }
        return bOpen;
    }

    /// <summary>
    /// Linear search of the equip pack by guid, true on the first match.
    /// </summary>
    bool IsEquiped(long lGuid)
    {
        List<CItem> listItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].ItemGuid == lGuid)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Static so it can be called without an instance. It closes every tip UI and clears the
    /// selection highlight on ItemCtrl when one exists.
    /// </summary>
    public static void ClosePopUI()
    {
        UIManager.CloseAllTipUI();
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }
    }

    /// <summary>
    /// Returns only the function-open bit, with no locked tip, unlike CheckFunctionOpen.
    /// </summary>
    bool CheckUseLogic(GameObject go, EFunctionOpenID eFuncId)
    {
        bool bOpen = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)eFuncId);
        if (!bOpen)
        {
            return false;
        }
        return true;
    }

    // 展示Tips
    void TipBtnOnClick(GameObject go)
    {
        // A m_StrId of -1 means no tip. A non-empty m_Message is formatted into the dictionary
        // entry built from the id. Example: id 500 gives the key "#{500}".
        if (m_StrId != -1)
        {
            if (string.IsNullOrEmpty(m_Message))
            {
                MessageTipManager.ShowTips(m_StrId);
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{" + m_StrId + "}", m_Message));
            }
        }
    }

    void RenewBtnOnClick(GameObject go)
    {
        // UpdateShouHuRenewUI runs as the show callback and passes the selected item to the renew
        // UI through an event.
        UIManager.ShowUI(EUIID.UI_NewShouHu, UpdateShouHuRenewUI);
    }

    void UpdateShouHuRenewUI(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.UI_UPDATE_SHOUHU_RENEW_UI, m_SelectItem);
    }

    //穿装备
    void DressBtnOnClick(GameObject go)
    {
        // The -1 slot argument is passed unchanged to EquipItemInBackPack.
        ObjManager.Instance.MainPlayer.EquipItemInBackPack(m_SelectItem, -1);
        ClosePopUI();
    }

    //卸下装备
    void UnDressBtnOnClick(GameObject go)
    {
        ObjManager.Instance.MainPlayer.UnEquipedEquip(m_SelectItem);
        ClosePopUI();
    }

    void DisplayOnClick(GameObject go)
    {
        // The event carries the guid and name before any popups close, so the fashion package
        // receives both values.
        CEventManager.Instance.FireEvent(EEventType.UI_OPEN_FASHION_PACKAGE, m_SelectItem.ItemGuid, m_SelectItem.GetName());
        UIManager.Instance().CloseAllPopUI();
        ClosePopUI();
    }

    void QiLingBtnOnClick(GameObject vObj)
    {
        // The callback caches 1 and then fires the event with the item guid once the UI is shown,
        // while ClosePopUI is called right after ShowUI.
        UIManager.ShowUI(EUIID.UI_QILINGQIANGHUA, (vSync, vParam) =>
        {
            UIManager.AddCacheUIInfo(1);
            CEventManager.Instance.FireEvent(EEventType.UI_OPENWITH_QILING, m_SelectItem.ItemGuid);
        });
        ClosePopUI();
    }

    // 这里放丢弃的逻辑
    public void AbandonBtnOnClick(GameObject go)
    {   
        // Plays the sound and opens a confirm box whose OK callback is AbandonItem, so the item is
        // discarded only after confirmation. The popup closes at once.
        string itemstr = ColorManager.ItemQualityColor[m_SelectItem.GetQuality()] + m_SelectItem.GetCommonItemTab.Name;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11620}")
            , null, AbandonItem, null, NGUIText.Alignment.Center);
        ClosePopUI();
    }
}
